/*
 * Plays one DOTween animation on its object. Start uses Invoke to call, after the given delay, the
 * method whose name matches the chosen enum value, so every Do member must match a method name
 * exactly. Each method builds a sequence that loops loop times, where -1 repeats forever.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HotEnable : MonoBehaviour {
	
    public float Speed = 0.5f;
	
	public Do me;
	
	public Vector3 move_to;
    public int loop = -1;

	public float after;

	void Start () {		
		Invoke(me.ToString(),after);
	}
	
	public void scale(){
		DOTween.Init();
		
		Sequence mySequence = DOTween.Sequence();
		mySequence.Append(transform.DOPunchScale(move_to, 2, 1,1f));
		mySequence.SetLoops(loop);
		mySequence.Play();
	}
	
	public void move(){
        
        DOTween.Init();

		Sequence mySequence = DOTween.Sequence();
		mySequence.Append(transform.DOMove(move_to,Speed));
		mySequence.SetLoops(loop);
		mySequence.Play();
	}

	public void movefrom(){
        
		Vector3 origin = transform.position;
		Vector3 moveto = transform.position + move_to;

		DOTween.Init();

		Sequence mySequence = DOTween.Sequence();
		// Jumps instantly, with duration 0, to the offset position and then tweens back, so the
		// object slides in from position + move_to.
		mySequence.Append(transform.DOMove(moveto,0,true));
		mySequence.Append(transform.DOMove(origin,Speed,true));

		mySequence.SetLoops(loop);
		mySequence.Play();
	}
	
	public void fade(){

		// Sets the image to clear immediately, so the fade always starts from transparent and ends
		// at white.
		GetComponent<Image>().DOColor(Color.clear,0);

        DOTween.Init();

		Sequence mySequence = DOTween.Sequence();
		mySequence.Append(GetComponent<Image>().DOColor(Color.white,Speed));
		mySequence.SetLoops(loop);
		mySequence.Play();
	}
	
	public void rotation(){

		Vector3 turn = new Vector3(0,360,0);

		DOTween.Init();
		
		Sequence mySequence = DOTween.Sequence();
		mySequence.Append(transform.DORotate(turn,3,RotateMode.LocalAxisAdd));
		mySequence.SetLoops(loop);
		mySequence.Play();
	}
	
	public enum Do{
		scale,
		move,
		fade,
		movefrom,
		rotation,
	}

}

using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Ending : MonoBehaviour
{


	public AudioSource son;
	public Text fin_score;
	bool end;
	bool active_end;

	// Use this for initialization
	void Start ()
	{
		Debug.Log(""+Application.loadedLevel);
		// It is started by name, so the string must match the coroutine.
		StartCoroutine("finish");
	
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (active_end) {
		
		}
	
	}

	public void Retry ()
	{
		// Retry and change_scene do nothing until the whole finish sequence is done.
		if (!active_end) {
			return;
		} else {
		
			Application.LoadLevel (Application.loadedLevel);
		}
	}

	public void change_scene ()
	{
		if (!active_end) {
			return;
		} else {
		
			Application.LoadLevel ("Menu");
		}
	}

	IEnumerator finish ()
	{
		// end makes the sequence run only once.
		if (!end) {
			
			if (son != null) {
				son.Play ();
			}
		
			end = true;
			
			
			yield return new WaitForSeconds (0.25f);
		
		if(easy.me.youwin){
			// inlevel must be a valid index into lvl_star and lvl.
			GameManager.me.lvl_star[GameManager.me.inlevel]++;
		} 
		Debug.Log ("GameManager.me.inlevel"+GameManager.me.inlevel);
			
			if(easy.me.youwin ){fin_score.text = "Good Game";}else{
			  fin_score.text = "Good Game";		
			}
	GameManager.me.money += easy.me.score;
	// A finished level with no record gets 1, so the next level opens; then the score replaces the
	// record if higher. With 100 stored, a score of 80 leaves 100 and a score of 150 leaves 150.
	if(GameManager.me.lvl[GameManager.me.inlevel] == 0) GameManager.me.lvl[GameManager.me.inlevel]++;
			if(easy.me.score > GameManager.me.lvl[GameManager.me.inlevel] ){
	    GameManager.me.lvl[GameManager.me.inlevel] = easy.me.score;
			}
		
		
			yield return new WaitForSeconds (0.25f);
			if (GameManager.me.pub_ready) {
				SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd ();
				GameManager.me.pub_ready = false;
				// No other ad until after_pub, run on GameManager 60 s after this one, re-arms pub_ready.
				GameManager.me.Invoke ("after_pub", 60f);
			}
			yield return new WaitForSeconds (0.25f);
			// Saving comes after money, stars and scores are updated, so those changes persist.
			GameManager.me.saveProgress ();
			yield return new WaitForSeconds (0.25f);
			active_end = true;
		
			
		}
		
        
	}
}

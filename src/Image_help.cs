/*
 * On Start, replaces img's sprite with GameManager's image_buy for basic or image_splash for
 * splash, only when that sprite is set; Money changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Image_help : MonoBehaviour {

	public Do doo;
	
	public enum Do{
		basic,
		Money,
		splash
	}
	
	public Image img;

	// Use this for initialization
	void Start () {
		switch (doo){
			case Do.basic : 
				if (GameManager.me.image_buy!=null){
					img.GetComponent<Image>().sprite = GameManager.me.image_buy;
				}
			break;
			
			case Do.splash : 
				if (GameManager.me.image_splash!=null){
					img.GetComponent<Image>().sprite = GameManager.me.image_splash;
				}
				
				break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

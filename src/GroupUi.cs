/*
 * Shows a number as lit child Images. Each frame, Update reads the player's life or Energie from
 * easy.me. When that differs from the last value shown, change lights that many Images white and
 * clears the rest. Once easy.me.isfinish is set, the object is switched on or off by
 * active_at_end.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class GroupUi : MonoBehaviour {

	public enum Do{
		life,energie,score,money,nothing
	}

	public int count;
	public Image[] all;
	public Do doo;
	public bool active_at_end;
	public int last = -1;
	
	// Use this for initialization
	void Start () {
	
		// Collects the child Images, minus the object's own Image, so it never gets recolored.
		all =GetComponentsInChildren<Image>();
		if(this.gameObject.GetComponent<Image>() != null){
		var others = all.ToList();
				others.Remove(this.gameObject.GetComponent<Image>());
			all = others.ToArray();	
		}
	}
	
	
	public void change (int number)
	{
		// change can run before Start. The refill leaves out the own Image, as Start does.
		if(all.Length == 0){
		Start();
		
		
		}

		count = number;
		for(int i = 0; i < all.Length ; i++){
			if(all[i].gameObject != this.gameObject){
			all[i].color = Color.clear;
			}
		}

		// The clamp keeps the index in range. With 5 Images, 3 lights the first three, 8 lights
		// all five, and a negative number lights none.
		for(int i = 0; i  < Mathf.Clamp(count,0,all.Length) ; i++){
			if(all[i].gameObject != this.gameObject){
				all[i].color  = Color.white;}
		}
		last = number;
	}
	
	// Update is called once per frame
	void Update () {
	
		// For score and money, now stays equal to last, so nothing is redrawn.
		int now =last;
		
		if(easy.me != null){
			if(easy.me.isfinish){
				gameObject.SetActive(active_at_end);
			}
		}
		
		switch(doo){
		case Do.life:
			if(easy.me != null && easy.me.scriptplayer != null){
			now = easy.me.scriptplayer.life ;
			}
		break;
		case Do.energie :
			if(easy.me != null && easy.me.scriptplayer!= null){
			now = easy.me.scriptplayer.Energie ;
			}
		break;
		
		case Do.score:
		break;
		
		case Do.money:
			
		break;
		}
		
		if(last != now){
			change(now);		
		}
	}
}

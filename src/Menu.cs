/*
 * Runs one menu screen whose behaviour is chosen by inspector flags. In buy_car, buy_perso or
 * buy_weapon mode, the page indexes the matching GameManager list: it is copied into the selected
 * index, previewed, and bought or boosted with GameManager.money. In create_menu mode, the script
 * lays out numbered level buttons under Map. The ready flag blocks paging until 0.4 s after Start
 * and for 0.5 s after each page turn, matching the Map slide. Update shows the arrows and the
 * in-app button as the state changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class Menu : MonoBehaviour {
	public bool ready = false;
	
	/// <summary>
	/// Awake assigns this, so it refers to the last menu that awoke.
	/// </summary>
	public static Menu me { get; private set; }
	
	void Awake(){
		me = this;
	}
	public float next_time;
	public int type ;
	public string Level;
	public int page ;
	public int pagecount ;	
	public int Cost = 10000 ;
	public bool create_menu;
	public bool create_item;
	public bool create_boost;
	public bool boost_perso;
	public bool boost_car;
	public bool boost_weapon;
	public bool AutoCount_Page;
	
	public bool buy_perso;
	public bool buy_car;
	public bool buy_weapon;

	public GameObject obj_bouton;

	public Transform pose;
	public Vector3 Scale ;

	public GameObject bt_droite;
	public GameObject bt_gauche ;

	public GameObject bt_buy ;
	public GameObject bt_start;
	public GameObject bt_inapp;

	public GameObject Map ;
	public AudioSource son_click ;
	public AudioSource son_buy ;
	public AudioSource son_cant_buy ;
	public Text txt_loading ;
	private GameObject new_item;


	IEnumerator Start () {
		

		
		if (buy_car){
			GameManager.me.incar = page;
		};
		if (buy_perso){
			GameManager.me.inperso = page;
		};
		if (buy_weapon){
			GameManager.me.inweapon = page;
		};
		// pagecount becomes the last valid index, so 6 cars give 5; if several buy flags are set,
		// the last one wins.
		if (AutoCount_Page){
			if (buy_car){
				pagecount = GameManager.me.car.Count -1;
			};
			if (buy_perso){
				pagecount = GameManager.me.perso.Count -1;
			};
			if (buy_weapon){
				pagecount = GameManager.me.weapon.Count -1;
			};
			
		}
		if (create_item){
			Change_Item();
		}

		if (create_menu){
			// Each call places 10 buttons in 5 columns. The blocks start at x -4, 8, 20 and 32,
			// which is 12 units apart, the same distance Map slides per page. The buttons are
			// named 1-10, 11-20, 21-30 and 31-40.
			createGridMenu(2f,1.75f,5,10, -4	,1,0);
			createGridMenu(2f,1.75f,5,10,8		,1,10);
			createGridMenu(2f,1.75f,5,10,20		,1,20);
			createGridMenu(2f,1.75f,5,10,32		,1,30);

		}
		
		yield return new WaitForSeconds(0.4f);
		
		ready = true;
		
	}
	
	public void GoToThisLevel(string lvl){
		if (txt_loading!=null){
			txt_loading.text = "Loading";
		}

        Application.LoadLevel(lvl);
    }
	
	/// <summary>
	/// Replaces any earlier preview with the iampresent of the current page. Buy is shown when the
	/// item is not owned, Start when it is.
	/// </summary>
	public void Change_Item(){

		GameObject thing = null;
		bool igot = false;

		if (buy_car){
			thing = GameManager.me.car[page].iampresent;
			igot = GameManager.me.car[page].igot;
		}
		if (buy_perso){
			thing = GameManager.me.perso[page].iampresent;
			igot = GameManager.me.perso[page].igot;
		}
		if (buy_weapon){
			thing = GameManager.me.weapon[page].iampresent;
			igot = GameManager.me.weapon[page].igot;
			
		}
		if (new_item != null){
			Destroy(new_item);
		}

		new_item = Instantiate(thing, pose.position, pose.rotation);
		new_item.transform.localScale = Scale;
		if (buy_perso){
			// Setting me right after AddComponent works because HotEnable's Start, which reads it,
			// runs only before its first update.
			new_item.AddComponent<HotEnable>();
			new_item.GetComponent<HotEnable>().me = HotEnable.Do.rotation;
		}



		bt_start.SetActive(igot);
		bt_buy.SetActive(!igot);
	}
	
	/// <summary>
	/// The left arrow is hidden on page 0 and the right arrow once page reaches pagecount; paging
	/// relies on these to stay in range.
	/// </summary>
	void Update () {
		
		if (bt_gauche!=null){
			if (page != 0){
				bt_gauche.SetActive(true);					
			}else{
				bt_gauche.SetActive(false);
			}
		}
		if (bt_droite!=null){
			if (pagecount <= page){
				bt_droite.SetActive(false);
			}else{
				bt_droite.SetActive(true);
			}
		}
		if (create_item){
		}
		
		if (create_menu){
		}
		
		if (buy_car){

		}
		if (buy_perso){
			
		}
		if (buy_weapon){

		}

		if (bt_inapp!=null){
			if (GameManager.me._isInited){
				bt_inapp.SetActive(true);
			}else{
				bt_inapp.SetActive(false);
			}
		}
		
	}
	
	public void Golevel(){
		if (txt_loading!=null){
			txt_loading.text = "Loading";
		}
		Application.LoadLevel(Level);
	}
	
	/// <summary>
	/// Stores the chosen level in GameManager, which survives the scene load, and then loads the
	/// scene named in Level.
	/// </summary>
	public void GolevelNumber(int nu){
		GameManager.me.inlevel = nu;
		if (txt_loading!=null){
			txt_loading.text = "Loading";
		}
		Map.SetActive(false);
		Debug.Log("Go Level   " + nu);
		Application.LoadLevel(Level);
	}
	
	public void Facebook(){
		Application.OpenURL("https://www.facebook.com/pages/GameStudio/100000000000000");
	}
	
	public void Tweeter(){
		Application.OpenURL("https://twitter.com/GameStudio");
	}
	
	public void Garvaro(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Game+Studio");
	}

	/// <summary>
	/// Moves to the previous page and slides Map 12 units right over 0.5 s; be_ready re-enables
	/// paging when the slide ends.
	/// </summary>
	public void Gauche(){
		
		if (ready){
			page--;
			if (buy_car){
				GameManager.me.incar = page;
			};
			if (buy_perso){
				GameManager.me.inperso = page;
			};
			if (buy_weapon){
				GameManager.me.inweapon = page;
			};
			if (create_item){
				Change_Item();
			};
			
			Invoke("be_ready",0.5f);
			
			ready = false;
			
			DOTween.Init();
			
			Sequence mySequence = DOTween.Sequence();
			
			mySequence.Append(Map.transform.DOMoveX(Map.transform.position.x + 12,0.5f));
			mySequence.Play();	
		};
		
		
	}
	/// <summary>
	/// Mirror of Gauche: next page, and Map slides 12 units left.
	/// </summary>
	public void Droite(){
		
		if (ready){
			page++;
			if (buy_car){
				GameManager.me.incar = page;
			};
			if (buy_perso){
				GameManager.me.inperso = page;
			};
			if (buy_weapon){
				GameManager.me.inweapon = page;
			};
			if (create_item){
				Change_Item();
			};
			Invoke("be_ready",0.5f);

			ready = false;

	
			DOTween.Init();
			
			Sequence mySequence = DOTween.Sequence();
			
			mySequence.Append(Map.transform.DOMoveX(Map.transform.position.x - 12,0.5f));
			mySequence.Play();	
		};

	}
	
	public void be_ready(){
		ready = true;
	}
	
	/// <summary>
	/// The price is Cost times page, so page 0 is free and page 3 at 10000 costs 30000. Nothing is
	/// saved here.
	/// </summary>
	public void Buy(){
		
		if (Cost*page <= GameManager.me.money){
			if (buy_car){
				GameManager.me.car[page].igot = true;
				GameManager.me.money = GameManager.me.money - (Cost*page);
			};
			if (buy_perso){
				GameManager.me.perso[page].igot = true;
				GameManager.me.money = GameManager.me.money - (Cost*page);
			};
			if (buy_weapon){
				GameManager.me.weapon[page].igot = true;
				GameManager.me.money = GameManager.me.money - (Cost*page);
			};
			
			if (son_buy!=null){
				son_buy.Play();
			}
			
			bt_start.SetActive(true);
			bt_buy.SetActive(false);
			
		}else{

			if (son_cant_buy!=null){
				son_cant_buy.Play();
			}
			

		}
	}
	
	/// <summary>
	/// Requests the same product id that GameManager checks in the inventory.
	/// </summary>
	public void Buy_all(){
		
		GameBillingManagerExample.purchase("new.all");

	}
	
	
	/// <summary>
	/// The x position is bx + width × (i mod columns), and the row comes from integer division.
	/// Example: with i = 7 and 5 columns, x = bx + 4 and y = by - 1.75. Buttons are parented to Map
	/// so they slide with it.
	/// </summary>
	void createGridMenu(float largeurBT,float hauteurBT,float nbCol,float nbBt,float bx,float by,float offset){
		
		int columns = int.Parse(nbCol.ToString());
		
		for (int i = 0; i < nbBt; i++){

			float p_x = bx + largeurBT *(i % columns);
			float p_y = by - hauteurBT * Mathf.RoundToInt(i / columns);
			
			GameObject button = Instantiate(obj_bouton,new Vector3(p_x,p_y,0),Quaternion.identity);
			
			
			button.name = (i+1+offset).ToString();
			
			button.transform.SetParent(Map.transform);
			
			button.GetComponent<RectTransform>().localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// Each car step costs Cost, and each stat stops at 10; at the cap, the cant-buy sound plays
	/// and nothing is charged. Only car mode changes stats, so other modes, or a nu outside 0-3,
	/// play the buy sound without charging.
	/// </summary>
	public void Boost(int nu){
		
		if (Cost <= GameManager.me.money){
			
			if (buy_car){
				if (nu == 0){
					if (GameManager.me.car[GameManager.me.incar].atk != 10){
						GameManager.me.car[GameManager.me.incar].atk++;
						GameManager.me.money = GameManager.me.money - Cost;
					}else{

						if (son_cant_buy!=null){
							son_cant_buy.Play();
						}
						return;
						
					}
				} else if (nu == 1){
					if (GameManager.me.car[GameManager.me.incar].def != 10){
						GameManager.me.car[GameManager.me.incar].def++;
						GameManager.me.money = GameManager.me.money - Cost;
					}else{
						if (son_cant_buy!=null){
							son_cant_buy.Play();
						}
						return;
						
					}
				} else if (nu == 2){
					if (GameManager.me.car[GameManager.me.incar].speed != 10){
						GameManager.me.car[GameManager.me.incar].speed++;
						GameManager.me.money = GameManager.me.money - Cost;
					}else{
						if (son_cant_buy!=null){
							son_cant_buy.Play();
						}
						return;
						
					}
				} else if (nu == 3){
					if (GameManager.me.car[GameManager.me.incar].nitro != 10){
						GameManager.me.car[GameManager.me.incar].nitro++;
						GameManager.me.money = GameManager.me.money - Cost;						
					}else{
						if (son_cant_buy!=null){
							son_cant_buy.Play();
						}
						return;
						
					}
				}
			};
			if (buy_perso){

			};
			if (buy_weapon){

			}
			if (son_buy != null){
				son_buy.Play();
			}
			
		}else{
			
			if (son_cant_buy!=null){
				son_cant_buy.Play();
			}
			

		}
		
		
	}
	
}

/*
 * Runs the inventory screen as one shared instance: item ids live as lists in GameManager and
 * become card objects only while the screen is open. TryOpen turns pending loot into bag ids and
 * builds cards for the hand and equipment zones, and two craft slots yield a previewed result
 * card. tryquit reads the ids back from the cards in each zone, writes them and the stats to
 * GameManager, saves, destroys the cards and loads the Earth scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.Linq;

public class invo : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other scripts can reach it from their Start onward; the last instance to
	/// wake overwrites it.
	/// </summary>
	static public invo me { get; private set; }
	public imake make;
	public enum imake
	{
		sacs,
		shop,
		craft,
		stuff
	}
	public enum rare
	{
		Noobs,
		Commun,
		Rare,
		Epic,
		Legendary,
		Star,
	}
	[Header("Base")]
	public bool auto_open=false;//open invo
	public bool shop_open=false;
	/// <summary>
	/// Copied from GameManager in TryOpen, shown every frame in Update and written back in tryquit.
	/// </summary>
	public int money=0;
	public int gem=0;
	public Text txt_money;
	[Header("Item")]
	public GameObject carte;
	public Color[] color;
	/// <summary>
	/// Item prefabs indexed by id; every id in the bag, the shop or a craft result must be a valid
	/// index here.
	/// </summary>
	public List<GameObject> all;
	public List<int> igot;
	public List<int> igot_stuff;
	public List<DropZone> forcraft;
	public List<Sprite> type;
	[Header("----Craft-----")]
	public DropZone craft3; 
	public DropZone craft2; 
	public DropZone result;
	public GameObject Lastcraft;
	public GameObject crafted;
	public DropZone zone_hand,zone_stuff;
	public DropZone[] zone_all;
	[Header("-----Menu-----")]
	public GameObject pstuff;
	public GameObject pcraft;
	public GameObject pshop;
	public GameObject ploot;
	public GameObject mstuff; 
	public GameObject mcraft; 
	public GameObject mshop;
	public GameObject mloot; 
	[Header("-----Other-----")]
	public List<GameObject> menu;
	public List<Item> all_item;
	public Canvas cc;
	public GameObject minfo;
	public Text txt_info;
	[Header("-----Stuff-----")]
	public int atk;
	public int def;
	public int mtk;
	public int ilvl;
	public Vector2 fake_occlusion;
	[Header("-----Audio-----")]
	public AudioSource son_drop;
	public AudioSource son_craft;
	public AudioSource son_change_menu;
	public AudioSource son_buy;
	public AudioSource son_sell;
	[Header("----OPTION-----")]
	public bool Boost_ilvl_On_Craft;
	public bool Loot_Direct;
	public GameObject Panel_loot;
	public  GameObject[] Panel_base_menu;
	public  GameObject[] Panel_all_menu;

	void Awake(){
		me = this;
	}
	/// <summary>
	/// Waits 0.1 s before hiding both panel groups, then opens the inventory when auto_open is set.
	/// </summary>
	IEnumerator Start ()
	{
		yield return new WaitForSeconds(0.1f);
		foreach(GameObject g in Panel_base_menu)
		{
			g.SetActive(false);
		}
		foreach(GameObject g in Panel_all_menu)
		{
			g.SetActive(false);
		}
		if (auto_open == true) TryOpen();
	}
	public void drop_loot()
	{
		// The bag holds at most 100 ids; further drops are only logged.
		if (GameManager.me.item_bag.Count >= 100)
		{
			Debug.Log ("invotory is full");
			return;
		}
			ilvl =GameManager.me.ilvl;
			// Random.Range with ints excludes the top, so with ilvl 20 the id is 10 to 29 before
			// clamping; with ilvl 3 it is -7 to 12, and every negative value becomes 0.
			int id = Random.Range(ilvl - 10, ilvl + 10);
			id =Mathf.Clamp(id, 0, all.Count - 1);
			GameManager.me.item_bag.Add(id);
			StartCoroutine("Create_Loot" , id);
			// igot is the bag itself once TryOpen has made the cards; before that TryOpen makes this one.
			if (Loot_Direct==true && igot == GameManager.me.item_bag) {
				List<int> ids = new List<int>();
				ids.Add(id);
				Create_card (ids,zone_hand.transform );
			}

	}
	/// <summary>
	/// Puts the given id into GameManager.me.item_bag. It only gets a card when Loot_Direct is
	/// on and the inventory is open, and iam must be a valid index into all.
	/// </summary>
	public void drop_this_loot(int iam)
	{
		if (GameManager.me.item_bag.Count >= 100)
		{
			Debug.Log ("invotory is full");
			return;
		}

		
		GameManager.me.item_bag.Add(iam);
		if (Loot_Direct==true && igot == GameManager.me.item_bag) {
			List<int> ids = new List<int>();
			ids.Add(iam);
			Create_card (ids,zone_hand.transform );
		}
		
	}
	/// <summary>
	/// Shows a picture-only card for 1.5 s, then destroys it.
	/// </summary>
	public IEnumerator Create_Loot(int id)
	{
		Debug.Log ("Create Loot "+id );
		Panel_loot.SetActive(true );
		// The prefab for the id is placed under a fresh card and linked through Item.loot, the
		// same pattern Create_card uses.
		GameObject carte_temp = Instantiate(carte, transform.position, Quaternion.identity);
		carte_temp.transform.SetParent(Panel_loot.transform);
		GameObject obj_temp = Instantiate(all [id], transform.position, Quaternion.identity);
		obj_temp.transform.SetParent(carte_temp.transform);
		carte_temp.GetComponent<Item>().loot = obj_temp.GetComponent<Loot>(); 
		carte_temp.GetComponent<Item>().only_img = true;
		carte_temp.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		Destroy (carte_temp);
		Panel_loot.SetActive(false );
	}
	public void TryOpen()
	{
		
		// An interstitial ad is loaded here and shown when tryquit leaves the screen.
		SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
		Debug.Log("TryOpen");
		make = imake.stuff;
		money = GameManager.me.money; 
		foreach(GameObject g in Panel_base_menu)
		{
			g.SetActive(true);
		}
		// Loot counted in fakeloot while the screen was closed becomes real bag ids before any
		// cards are built, then the counter is reset.
		for(int i=0;i<GameManager.me.fakeloot;i++)
		{
			drop_loot();
		}
		GameManager.me.fakeloot=0;
		// igot and igot_stuff now refer to GameManager's own lists, so the Clear calls in tryquit
		// empty those lists in place before refilling them.
		igot = GameManager.me.item_bag;
		igot_stuff = GameManager.me.item_stuff;
		Debug.Log(" "+gameObject.GetComponent<RectTransform>().anchoredPosition3D);
		Create_card (igot,zone_hand.transform );
		Create_card (igot_stuff,zone_stuff.transform );
		if (shop_open == true)
		{
			Add_Item_Shop ();
		}
		Canvas.ForceUpdateCanvases(); //refrech
	}
	public void Add_Item_Shop()
	{
		List<int> ids = new List<int>();
		ilvl =GameManager.me.ilvl;
		int id = Random.Range(ilvl - 10, ilvl + 10);
		id =Mathf.Clamp(id, 0, all.Count - 1);
		ids.Add(id);
		id = Random.Range(ilvl - 10, ilvl + 10);
		id =Mathf.Clamp(id, 0, all.Count - 1);
		ids.Add(id);
		id = Random.Range(ilvl - 10, ilvl + 10);
		id =Mathf.Clamp(id, 0, all.Count - 1);
		ids.Add(id);
		Create_card (ids,pshop.transform );
		Canvas.ForceUpdateCanvases(); //refrech
	}
	public void tryquit()
	{
		foreach(GameObject g in Panel_base_menu)
		{
			g.SetActive(true);
		}
		foreach(GameObject g in Panel_all_menu)
		{
			g.SetActive(true);
		}
		// Cards may have been dragged between zones, so each zone's contents are read again from
		// its child Item components.
		zone_hand.igot =  zone_hand.GetComponentsInChildren<Item>().ToList();
		zone_stuff.igot =  zone_stuff.GetComponentsInChildren<Item>().ToList();
		craft2.igot =  craft2.GetComponentsInChildren<Item>().ToList();
		craft3.igot =  craft3.GetComponentsInChildren<Item>().ToList();
		// Ids are rebuilt from the cards: the hand and both craft slots go back to the bag, and
		// the equipment zone goes to item_stuff.
		igot.Clear ();
		igot_stuff.Clear ();
		foreach(Item item in zone_hand.igot)
		{
			igot.Add(item.loot.id);
		}
		foreach(Item item in zone_stuff.igot)
		{
			igot_stuff.Add(item.loot.id);
		}
		foreach(Item item in craft2.igot)
		{
			igot.Add(item.loot.id);
		}
		foreach(Item item in craft3.igot)
		{
			igot.Add(item.loot.id);
		}

		GameManager.me.item_bag = igot;
		GameManager.me.item_stuff = igot_stuff;
		GameManager.me.money = money;
		GameManager.me.atk = atk;
		GameManager.me.def = def;
		GameManager.me.mtk = mtk;
		GameManager.me.saveProgress ();

		// After saving, every card in every zone is destroyed, since only the id lists carry over.
		foreach(DropZone g in zone_all )
		{
			g.igot =  g.GetComponentsInChildren<Item>().ToList();
			Debug.Log(g.name+"item."+g.igot.Count );
			foreach(Item item in g.igot)
			{
				Destroy(item.gameObject);
			}
		}
		foreach(GameObject g in Panel_base_menu)
		{
			g.SetActive(false);
		}
		foreach(GameObject g in Panel_all_menu)
		{
			g.SetActive(false);
		}
		Debug.Log("End ");
		SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
		if (easy.me != null)
		{
			easy.me.invo_quit ();
		}
		Application.LoadLevel("Earth");
	}
	public void mask_all()
	{
		foreach(GameObject g in menu)
		{
			g.SetActive(false);
		}
	}
	/// <summary>
	/// For each id, a card is instantiated under where with the matching prefab inside; where must
	/// carry a DropZone, whose result_craft is copied to the card, and Lastcraft ends up holding
	/// the last card made.
	/// </summary>
	public void Create_card(List<int> ids,Transform where)
	{
		for (int i = 0; i < ids.Count ; ++i) {
			Debug.Log("Create_card"+ids[i]);
			GameObject carte_temp = Instantiate (carte, transform.position, Quaternion.identity);
			carte_temp.transform.SetParent (where);
			GameObject obj_temp = Instantiate (all [ids[i]], transform.position, Quaternion.identity);
			obj_temp.transform.SetParent (carte_temp.transform);
			carte_temp.GetComponent<Item> ().loot = obj_temp.GetComponent<Loot> ();
			Lastcraft = carte_temp;
			carte_temp.name = ids[i].ToString () + all[ids[i]].name;
			carte_temp.SetActive (true);
			carte_temp.GetComponent<Item>().result_craft = where.GetComponent<DropZone>().result_craft;
		}
	}
	public void Craft()
	{
	}
	public void Open_Hand()
	{
			ploot.SetActive(!ploot.activeInHierarchy);
	}
	public void Info(string str)
	{
		minfo.SetActive(true);
		txt_info.text = ""+ str;
	}
	/// <summary>
	/// Clicking the tab of an open menu closes every menu; otherwise it hides all menus, shows this
	/// one, switches make and shows the loot panel. Open_stuff and Open_shop follow the same
	/// pattern.
	/// </summary>
	public void Open_craft()
	{
		son_change_menu.Play();
		if (mcraft.activeInHierarchy )
		{
			mask_all();
		}
		else
		{
			Debug.Log("Open_craft");
			mask_all();
			mcraft.SetActive(!mcraft.activeInHierarchy);
			make = imake.craft;
			ploot.SetActive(true);
		}
	}
	public void Open_stuff()
	{
		son_change_menu.Play();
		if (mstuff.activeInHierarchy )
		{
			mask_all();
		}
		else
		{
			Debug.Log("Open_stuff");
			mask_all();
			mstuff.SetActive(!mstuff.activeInHierarchy);
			make = imake.stuff;
			ploot.SetActive(true);
		}
	}
	public void Open_shop()
	{
		son_change_menu.Play();
		Debug.Log("Open_shop");
		if (mshop.activeInHierarchy )
		{
			mask_all();
		}
		else
		{
			mask_all();
			mshop.SetActive(!mshop.activeInHierarchy);
			make = imake.shop;
			ploot.SetActive(true);
		}
	}
	public void Close_Bag()
	{
		Debug.Log("Close_Bag");
		gameObject.SetActive (false);
	}
	void OnApplicationQuit()
	{
	}
	void Save()
	{
	}
	void Load()
	{
	}

	/// <summary>
	/// Plays the drop sound; a change recomputes the craft preview only in craft mode.
	/// </summary>
	public void global_change()
	{
		Debug.Log("global_change");
		son_drop.Play();
		if (make == imake.craft)
		{
			check_for_craft();
		}
	}
	
	public void check_for_craft()
	{
		Debug.Log("check_for_craft");
		// Any earlier preview card is removed first, so this method leaves at most one preview in
		// the result zone.
		if (crafted != null) { Destroy (crafted); crafted = null; }
		craft2.igot =  craft2.GetComponentsInChildren<Item>().ToList();
		craft3.igot =  craft3.GetComponentsInChildren<Item>().ToList();
		// Both slots must hold a card; only the first card of each is used.
		if (craft2.igot.Count == 0) return;
		if (craft3.igot.Count == 0) return;
		int id1 = craft2.igot[0].loot.id;
		int id2 = craft3.igot[0].loot.id;

		if (crafted == null )
		{
			son_craft.Play();
			List<int> ids = new List<int>();
			int top;
				int min=Mathf.Min(id1,id2);
				int max=Mathf.Max(id1,id2);
				// The result is the midpoint rounded down plus 2: ids 4 and 9 give 6, then 8; ids
				// 3 and 7 give 7, which matches an input and is bumped to 8.
				top = (int)Mathf.Lerp(min,max,0.5f);
				top+=2;
				top = Mathf.Clamp(top,0,all.Count - 1);
				if (top == id1 || top == id2) top = Mathf.Clamp(top+1,0,all.Count - 1);
				ids.Add(top);
				Info("Craft "+all[top].GetComponent<Loot>().name );
				Create_card (ids,result.transform);
				// Keeping the result card lets the next check remove it before building a new
				// preview.
				crafted = Lastcraft;
		}
	}

	/// <summary>
	/// Destroys the first card of each craft slot, refreshing the slots beforehand so their igot
	/// lists are current, and refreshing all three zones afterwards.
	/// </summary>
	public void craft_finish()
	{
		Debug.Log("craft_finish");
		son_craft.Play();
		craft2.refresh ();
		craft3.refresh ();
		crafted = null;
		if (craft2.igot.Count != 0)
		Destroy (craft2.igot[0].gameObject);
		if (craft3.igot.Count != 0)
		Destroy (craft3.igot[0].gameObject);
		craft2.refresh ();
		craft3.refresh ();
		result.refresh ();
		if (Boost_ilvl_On_Craft == true)
		{
			// Raises the item level that centres future random drops and shop offers.
			GameManager.me.ilvl++;
		}
	}

	// Update is called once per frame
	void Update()
	{
		txt_money.text= money.ToString();		
	}
}

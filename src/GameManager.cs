/*
 * Keeps the player's progress in one object that survives scene loads, and saves it to and loads
 * it from ES2 string keys. The progress covers score, money, level lists, the selected car,
 * character and weapon indexes, and the owned flags and stats of each item. Start loads the save
 * unless chart is set, then raises pow by the whole hours since the last save, capped at 12. When
 * inapp is set, Start also chains billing callbacks: setup finished, then product details
 * retrieved. That chain sets _isInited only if the "new.all" product is not yet owned, and Menu
 * reads that flag to show its in-app button. A successful purchase unlocks every car, character
 * and weapon, sets money to 999999 and saves at once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;


public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Awake assigns this, so it points at the most recently awakened instance; Menu and Image_help
	/// read shared state through it.
	/// </summary>
	public static GameManager me { get; private set; }
	
	
	void Awake(){
		me = this;
	}
	
	/// <summary>
	/// option_sound takes a parameter with this same name, which hides this field inside that
	/// method.
	/// </summary>
	public static bool Sound = true;
	
	//information about progression
	[Header("INFO")]
	public int inlevel = 0;
	/// <summary>
	/// Index into car; Menu writes it when paging, and Menu.Boost reads it to pick which car gets
	/// upgraded.
	/// </summary>
	public int incar = 0;
	/// <summary>
	/// Index into perso, written by Menu when paging.
	/// </summary>
	public int inperso = 0;
	/// <summary>
	/// Index into weapon, written by Menu when paging.
	/// </summary>
	public int inweapon = 0;
	public int inmat = 0;
	
	public int score = 0;
	
	/// <summary>
	/// Saved and loaded as whole lists, under the keys "lvl" and "lvlstar".
	/// </summary>
	public List<int> lvl; 
	public List<int> lvl_star; 
	
	//game
	[Header("GAME")]
	public List<int> custom_skin;
	
	
	
	/// <summary>
	/// Stays at the inspector value only until LoadData finds a save and replaces it.
	/// </summary>
	public int money = 10000;
	public int pause = 0;
	
	public bool multi = false;
	public bool iamserver = false;
	
	public int option_control = 0;
	
	/// <summary>
	/// A list's position is part of each item's save key, so reordering entries in the inspector
	/// moves saved stats onto different items.
	/// </summary>
	public List<Stuff> car;
	public List<Stuff> perso;
	public List<Stuff> weapon;
	public List<Stuff> level;
	public List<Stuff> stuff;
	public List<myoption> option;
	

	[Serializable]
	public class myoption{
		public List<string> name;
		public int active;
	}
	
	// metier inapp
	
	public bool chart = false;
	public bool inapp = false;
	
	// Debugging
	public bool inapp_debug_mod = true;  
	
	/// <summary>
	/// Becomes true only when billing setup succeeds and the inventory does not already hold
	/// "new.all".
	/// </summary>
	public bool _isInited =  false;
	
	public bool ready;

	public string lastscene ;

	[Header("MENU")]
	
//Update graphique
	public Font police;
	public Sprite image_buy;
	public Sprite image_splash;
	
	
	string ServerPath = "http://server.example/adz/_call.php?game="; //+info
	
	
	/// <summary>
	/// Stored as the long from DateTime.ToBinary and restored with FromBinary.
	/// </summary>
	public DateTime last_time_played;
	/// <summary>
	/// Kept within 0..12 by Start after it adds the offline hours.
	/// </summary>
	public int pow;
	
	public int life;
	
	public int ilvl = 0;
	
	public List<int> item_bag; 
	public List<int> item_stuff;
	public int atk = 0;
	public int def = 0;
	public int mtk = 0;
	
	public int fakeloot;
	
	
	
	string admobId = "YOUR_ADMOB_UNIT_ID";
	
	/// <summary>
	/// Set back to true by after_pub.
	/// </summary>
	public bool pub_ready = true;
	
	/// <summary>
	/// LoadData must run before the pow step, because both pow and last_time_played come from the
	/// save.
	/// </summary>
	void Start(){
		
		SA_Singleton<AndroidAdMobController>.instance.Init(admobId);
		SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(admobId);
		
		DontDestroyOnLoad(gameObject);
		
		// With chart set, no save is read and every field keeps its inspector value.
		if (!chart){
			LoadData();
		}
		
		// The span to this fixed date is only written to the log; nothing else reads sec.
		DateTime dateA = System.DateTime.Now;
		DateTime dateB = new DateTime(1983,12,5,5,47,0);	
		TimeSpan travelTime = dateB - dateA;
		
		double sec = travelTime.TotalSeconds;
		
		Debug.Log(sec + "travelTime: " + travelTime);
		
		// A save in the past gives a negative span, hence the Abs below. Example: 5.5 hours ago
		// gives -5.5, which truncates to -5, then 5, so pow rises by 5 but never past 12. With no
		// save, last_time_played stays at DateTime's minimum, and pow clamps to 12.
		TimeSpan travelTime_2 = last_time_played - dateA;
		
		double lasttime = travelTime_2.TotalHours;
		
		Debug.Log("last game: " + lasttime);
		
		var abhour = Mathf.Abs( (int) lasttime);
		pow = Mathf.Clamp(pow + abhour ,0,12);
		
		if (Application.platform == RuntimePlatform.Android){
			
		}
		
		
			
		
		// The handlers are attached before loadStore, so the setup-finished callback already has a
		// listener.
		if (inapp){
		
			// Sample how to create new product and add it to products list
			 SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct("new.all");
				
				
			
			
			// Listening events
			AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
			AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
			
			AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
			
			// It will load market data and open a connection to Android Billing Service
			SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore();
			
		}
		
	}
	
	/// <summary>
	/// Does not look at which product was bought: every car, character and weapon becomes owned,
	/// money is set to 999999 and progress is saved right away.
	/// </summary>
	public void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {

		foreach (var item in car) {

			item.igot = true;

		}
		
		foreach (var item in perso) {
			
			item.igot = true;

		}
		
		foreach (var item in weapon) {
			
			item.igot = true;

		}

		money = 999999;

		GameManager.me.saveProgress();
	}
	
	public void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		
		
	}
	
	/// <summary>
	/// Success passes on to OnProcessingPurchasedProduct; popups appear only in debug mode, but
	/// both outcomes are always logged.
	/// </summary>
	public void OnProductPurchased(BillingResult result) {
		if(result.isSuccess) {
			
			if(inapp_debug_mod) {
				AndroidMessage.Create("Product Purchased", result.purchase.SKU + "\n Full Response: " + result.purchase.originalJson);			
			}	
			
			
			OnProcessingPurchasedProduct(result.purchase);
			
		} else {
			if(inapp_debug_mod) {
				AndroidMessage.Create("Product Purchase Failed", result.response.ToString() + " " + result.message);			
			}	
		}
		
		
		Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
		Debug.Log(result.purchase.originalJson);
		
		
	}
	
	/// <summary>
	/// Only reports the result; the failure popup shows even when inapp_debug_mod is off.
	/// </summary>
	public void OnProductConsumed(BillingResult result) {
		if(result.isSuccess) {
			
			
			
			if(inapp_debug_mod) {
				AndroidMessage.Create("Product Consumed", result.purchase.SKU + "\n Full Response: " + result.purchase.originalJson);			
			}	
			
			OnProcessingConsumeProduct(result.purchase);
		} else {
			AndroidMessage.Create("Product Cousume Failed", result.response.ToString() + " " + result.message);
		}
		
		Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message);
		
	}
	
	/// <summary>
	/// Unsubscribes itself so it handles a single setup; on success it asks for product details and
	/// listens for their completion.
	/// </summary>
	public void OnBillingConnected (BillingResult result)  {
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		
		if(result.isSuccess) {
			
			// CHECKING IF ANY PURCHASES BEEN DONE
			
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			
		}
		
		
		
		if(inapp_debug_mod) {
			AndroidMessage.Create("Connection Responce", result.response.ToString() + " " + result.message);			
		}
		
		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
		
		
	}
	
	/// <summary>
	/// Unsubscribes after one call. If "new.all" is already owned, _isInited stays false and Menu
	/// keeps the in-app button hidden.
	/// </summary>
	public void OnRetrieveProductsFinised(BillingResult result) {
		
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		
		if(result.isSuccess) {
			if(inapp_debug_mod) {
				AndroidMessage.Create("Success", "Billing init complete inventory contains: " + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.purchases.Count + " products");
			}
			
			
			if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased("new.all")){
				if(inapp_debug_mod) {
					AndroidMessage.Create("Success", "j'ai déjà achetez le produit");
				}		
			}else{
				_isInited = true;
			}
			
		} else if(inapp_debug_mod) {
			AndroidMessage.Create("Connection Responce", result.response.ToString() + " " + result.message);			
		}
		
		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
		
	}
	
	
	/// <summary>
	/// One entry of the car, perso, weapon, level or stuff lists. Menu shows iampresent as the
	/// preview and buys by setting igot; only igot, atk, def, speed, level and nitro are saved.
	/// </summary>
	[Serializable]
	public class Stuff {
		
		public bool igot;
		public GameObject iam;
		public GameObject iampresent;
		public string name;
		
		public int cost = 1;		
		public int atk = 1;
		public int def = 1;
		public int speed = 1;
		public int nitro = 1;
		public int level ;
		public int group;
		public int score;
		public int best;
		public int play;
		public Texture2D texture;
		public int point;
		public Sprite texture_sprite;
		
		public Stuff() {
			
		}
		
		/// <summary>
		/// Sets eight fields; level, group, score and the rest keep their defaults of 0 or null.
		/// </summary>
		public Stuff(int natk, int ndef, int nspeed, int ncost, int nnitro, GameObject niam ,string nname, bool nigot) {
			this.atk = natk;   
			this.def = ndef;
			this.speed = nspeed;
			this.cost = ncost;
			this.nitro = nnitro;
			this.iam = niam;
			this.name = nname;
			this.igot = nigot;
		}
	}
	
	public void after_pub(){
			Debug.Log("pub_ready");
			pub_ready = true;
	}
	
	/// <summary>
	/// Finds the object by name on every call, so the scene needs an object named exactly
	/// "GameManager" with an AudioSource; the volume becomes 0.444 or 0.
	/// </summary>
	public void option_sound(bool Sound){
		if (Sound){
			GameObject.Find("GameManager").GetComponent<AudioSource>().volume = 0.444f;
		}else{
			GameObject.Find("GameManager").GetComponent<AudioSource>().volume = 0;
		}
	}
	
	void LateUpdate(){
		if (Application.loadedLevelName != "Menu" && Input.GetKeyDown("escape")){
			
		}
	}
	
	/// <summary>
	/// Runs DOTween.Init again after every scene load.
	/// </summary>
	void OnLevelWasLoaded( int level){
		DOTween.Init();
	}
	
	
	/// <summary>
	/// Everything depends on the "lvl" key existing, so on a first run nothing is read. Item keys
	/// are the list index, then the field, then the list suffix, for example "0igotcar" or
	/// "2atkweapon".
	/// </summary>
	void LoadData(){
		
		if (ES2.Exists("lvl")){
			
			lvl = ES2.LoadList<int>( "lvl" );
			lvl_star = ES2.LoadList<int>( "lvlstar" );
			
			score = ES2.Load<int>("score");
			money = ES2.Load<int>("money");
			
			inperso = ES2.Load<int>("inperso");
			incar = ES2.Load<int>("incar");
			inweapon = ES2.Load<int>("inweapon");
			custom_skin = ES2.LoadList<int>("custom_skin");
			
			pow = ES2.Load<int>("pow");
			long saved_time = ES2.Load<long>("last_time_played");
			
			
			Debug.Log("Last" + saved_time);
			
			last_time_played = DateTime.FromBinary(saved_time);
			
			// The index restarts at 0 for each list and so matches the numbering saveProgress
			// used.
			int i = 0;
			
			foreach (var item in this.car) {
				
				item.igot = ES2.Load<bool>(  i.ToString() + "igotcar"  );
				item.atk = ES2.Load<int>(  i.ToString() + "atkcar"  );
				item.def = ES2.Load<int>(  i.ToString() + "defcar"  );		
				item.speed = ES2.Load<int>(  i.ToString() + "speedcar"  );		
				item.level = ES2.Load<int>(  i.ToString() + "levelcar"  );
				
				item.nitro = ES2.Load<int>(  i.ToString() + "nitrocar"  );	
				
				i++;
			}
			
			
			i = 0;
			
			foreach (var item in this.perso) {
				
				
				
				item.igot = ES2.Load<bool>(  i.ToString() + "igotperso"  );
				item.atk = ES2.Load<int>(  i.ToString() + "atkperso"  );
				item.def = ES2.Load<int>(  i.ToString() + "defperso"  );		
				item.speed = ES2.Load<int>(  i.ToString() + "speedperso"  );		
				item.level = ES2.Load<int>(  i.ToString() + "levelperso"  );		
				
				item.nitro = ES2.Load<int>(  i.ToString() + "nitroperso"  );	
				
				i++;
			}
			
			i = 0;
			
			foreach (var item in this.weapon) {
				
				
				item.igot = ES2.Load<bool>(  i.ToString() + "igotweapon"  );
				item.atk = ES2.Load<int>(  i.ToString() + "atkweapon"  );
				item.def = ES2.Load<int>(  i.ToString() + "defweapon"  );		
				item.speed = ES2.Load<int>(  i.ToString() + "speedweapon"  );
				item.level = ES2.Load<int>(  i.ToString() + "levelweapon"  );		
				
				item.nitro = ES2.Load<int>(  i.ToString() + "nitroweapon"  );	
				
				i++;
			}
			
			
			
			
			ilvl = ES2.Load<int>("ilvl");
			atk = ES2.Load<int>("atk");
			def = ES2.Load<int>("def");
			mtk = ES2.Load<int>("mtk");
			
			item_bag = ES2.LoadList<int>( "item_bag" );
			item_stuff = ES2.LoadList<int>( "item_stuff" );
			
			fakeloot = ES2.Load<int>("fakeloot");
		}
			
	}
	
	/// <summary>
	/// Writes the same keys LoadData reads. The lists are written in a different order than they
	/// are read, which is harmless because each key is unique.
	/// </summary>
	public void saveProgress(){

		ES2.Save(lvl,"lvl");
		ES2.Save(lvl_star,"lvlstar");
		
		ES2.Save(score,"score");
		ES2.Save(money,"money");
		
		ES2.Save(inperso,"inperso");
		ES2.Save(incar,"incar");
		ES2.Save(inweapon,"inweapon");
		ES2.Save(pow,"pow");
		
		ES2.Save(custom_skin,"custom_skin");
		
		// Stamping the time here lets the next Start measure the hours since this save.
		last_time_played = System.DateTime.Now;
		ES2.Save(last_time_played.ToBinary(),"last_time_played");
		
		int i = 0;
		foreach (var item in this.car) {
			
			
			
			
			ES2.Save(item.igot,  i.ToString() + "igotcar");
			ES2.Save(item.atk,  i.ToString() + "atkcar");
			ES2.Save(item.def,  i.ToString() + "defcar");		
			ES2.Save(item.speed, i.ToString() + "speedcar");
ES2.Save(item.level,  i.ToString() + "levelcar");		
			
			ES2.Save(item.nitro, i.ToString() + "nitrocar");			
			
			i++;
		}
		
		i = 0;
		foreach (var item in this.weapon) {
			
			ES2.Save(item.igot,  i.ToString() + "igotweapon");
			ES2.Save(item.atk,  i.ToString() + "atkweapon");
			ES2.Save(item.def,  i.ToString() + "defweapon");		
			
			ES2.Save(item.speed,  i.ToString() + "speedweapon");		
			ES2.Save(item.level,  i.ToString() + "levelweapon");		
			ES2.Save(item.nitro, i.ToString() + "nitroweapon");	
			
			i++;
		}
		i = 0;
		foreach (var item in this.perso) {
			
			
			
			ES2.Save(item.igot,  i.ToString() + "igotperso");
			ES2.Save(item.atk,  i.ToString() + "atkperso");
			ES2.Save(item.def,  i.ToString() + "defperso");		
			ES2.Save(item.speed,  i.ToString() + "speedperso");
			
			ES2.Save(item.level,  i.ToString() + "levelperso");
			
			ES2.Save(item.nitro, i.ToString() + "nitroperso");	
			
			i++;
		}
		
		ES2.Save(ilvl,"ilvl");
		ES2.Save(atk,"atk");
		ES2.Save(def,"def");
		ES2.Save(mtk,"mtk");
		
		ES2.Save(item_stuff,"item_stuff");
		ES2.Save(item_bag,"item_bag");
		
		ES2.Save(fakeloot,"fakeloot");
		
		
		Debug.Log("SAVE FINISH");
	}
	
}

/*
 * Acts as the scene's single game controller, reached through the static me set in Awake, and
 * holds shared match state that other scripts read each frame, such as isfinish, objend and iam.
 * Start waits briefly and gathers Respawn-tagged points. It then spawns the car, player, boss and
 * bots as flagged, and sets ready so Update begins polling every entry of inpot for that pad's
 * axes and buttons. Touch input arrives through EasyTouch events subscribed in OnEnable; these set
 * short-lived drag flags that after_drag clears 0.1 s later. finish guards itself with isfinish,
 * so the end canvas is created once and most other methods stop acting after it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class easy : MonoBehaviour {
	// **** VARIABLE POUR CHAQUE CONTROLLEUR

	[System.Serializable]
	public class control {
		/// <summary>
		/// One pad's state, rewritten every frame by inpout; bta, btb, btx and bty mirror the A, B,
		/// X and Y buttons of that pad index.
		/// </summary>
		public  bool bta ;
		public  bool btb ;
		public  bool btx ;
		public  bool bty ;
		/// <summary>
		/// Despite the names, lsa and rsa are read from the LB_ and RB_ buttons, not from stick
		/// clicks.
		/// </summary>
		public  bool lsa ;
		public  bool rsa ;
		public  bool start ;
		public  bool back;
		/// <summary>
		/// big_R and big_L are read from button names with no underscore before the index, e.g.
		/// "big_R0".
		/// </summary>
		public  bool big_R ;
		public  bool big_L ;
		/// <summary>
		/// Raw axis values from the TriggersR_ and TriggersL_ axes of this pad.
		/// </summary>
		public  float trigger_R ;
		public  float trigger_L ;
		/// <summary>
		/// h and v come from the left stick, h2 and v2 from the right stick, h3 and v3 from the
		/// D-pad.
		/// </summary>
		public  float h;
		public  float v;
		public  float h2;
		public  float v2;
		public  float h3;
		public  float v3;
		public  int type ;
		/// <summary>
		/// inpout sets this to "A_" plus the pad index every frame, whatever is pressed.
		/// </summary>
		public  string bt_down ;
		public GameObject cam ;
		public GameObject menu ;
		public  Slider slid_life ;
		public  Slider slid_power ;
		public Text txtpower ;
		public Text txtscore ;
		public int power ;
		public Image icon ;
		public Color color ;
		public Gradient grad ;
		public int score ;
		/// <summary>
		/// Becomes true the first time Start is held on this pad; after that inpout no longer
		/// spawns a character for it.
		/// </summary>
		public bool play ;
	}

	[Header("BASIC")]

	// LE TABLEAU CONTROL
	public List<control> inpot = new List<control>();
	
	/// <summary>
	/// False until Start has spawned everything and waited a further 1.5 s; Update does nothing
	/// before then.
	/// </summary>
	public bool ready = false ;
	

	/// <summary>
	/// Points to the most recently awakened instance; flechelook and hideatend read it every frame.
	/// </summary>
	public static easy me { get; private set; }
	
	/// <summary>
	/// create_car, create_player and create_boss are read once, in Start.
	/// </summary>
	public bool check;
	public bool create_car;
	public bool create_player;
	public bool create_boss;
	public GameObject car;
	public GameObject player;
	/// <summary>
	/// Start fills this with Respawn-tagged objects, but Create_Boss replaces it with Finish-tagged
	/// ones, so characters spawned later by inpout use Finish points.
	/// </summary>
	public GameObject[] start_pos;
	
	public ETCButton bt_boost ;
	public Sprite[] sprite ;
	public int bonus_type ;
	public GameObject[] obj_bonus;
	public AudioSource son_take_bonus ;
	public AudioSource son_push_bonus ;
	
	public bool boost ;
	
	/// <summary>
	/// Raised by random amounts in addscore, take_bonus, bot_dead and player_shoot.
	/// </summary>
	public int score ;
	public Text txt_score ;
	public GameObject menu_player;
	public GameObject menu_end;
	
	public bool active_end ;
	
	public GameObject pos_out ;
	/// <summary>
	/// True while controlling the car; ChangeCam flips it.
	/// </summary>
	public bool is_on ;
	
	public GameObject cam_car ;
	public GameObject cam_player ;
	public GameObject Control_car ;
	public GameObject Control_enter ;
	public GameObject Control_player ;
	
	/// <summary>
	/// The object currently being controlled; Create_car, Create_Perso and ChangeCam replace it,
	/// and flechelook measures its arrow angle relative to it.
	/// </summary>
	public GameObject iam;
	
	public GameObject Grenade ;
	public GameObject explosion ;
	
	public GameObject[] bonus;
	/// <summary>
	/// Target that Create_car and addscore move to a random bonus point; flechelook points at it.
	/// </summary>
	public GameObject objend ;
	public GameObject[] targetspawn ;
	
	
	/// <summary>
	/// Seconds before Start invokes finish; 0 means no timed end.
	/// </summary>
	public int invoke_finish;
	
	public bool isMount;

	
	// ---- UI sur les cam plus joueur ----
	[Header("Fast GUI")]
	public Slider vie1;
	public Slider vie2 ;
	public Slider Energie1;
	public Slider Energie2;
	// boss
	public Basic_anim scriptboss;
	
	
	[Header("Repop")]
	public GameObject repop1;
	public string repoptag1;
	public GameObject repop2;
	public string repoptag2;


	public bool IkPass ;
	
	public AnimationManager[] objplayer ;

	/// <summary>
	/// When true, On_TouchStart sends "hitme" to whatever object was touched.
	/// </summary>
	public bool send_hit = true ;
	
	public int last_team_hit ;

	/// <summary>
	/// Points for each side; ball_collider ends the match at 4, and both index superscore, so it
	/// needs at least five entries.
	/// </summary>
	public int score1 ;
	public int score2 ;
	
	public AudioSource son_sifflet ;

	public string[] superscore;

	public bool service = true;
	public int service_team = 1;

	public int count ;
	public Text txt_p1 ;
	public Text txt_p2 ;
	
	public Rigidbody ball ;
	
	
	public bool can_move = true ;
	
	public float reachTime = 1.0f;

	public bool end ;
	
	public bool isfinish ;
	
	public float gestureangle ;
	
	/// <summary>
	/// Short status text: texto shows a word for 0.5 s, and Start clears it when ready.
	/// </summary>
	public string info ;

	void Awake () {

		me = this;
		// Caps rendering at 40 frames per second.
		Application.targetFrameRate = 40;

	}


	/// <summary>
	/// Spawns repop1 at a randomly chosen Respawn-tagged object with no rotation; the integer
	/// Random.Range excludes its max, so each point is equally likely. At least one such object
	/// must exist, or the index throws.
	/// </summary>
	public void repop(){
		
		// LE REPOP DE BASE
		GameObject[] spawnArea = GameObject.FindGameObjectsWithTag("Respawn");
		Vector3 spawnSpot = spawnArea[Random.Range(0, spawnArea.Length)].transform.position;
		Instantiate( repop1, spawnSpot, Quaternion.identity);
		
	}

	/// <summary>
	/// Same as repop but picks among Finish-tagged objects and spawns repop2.
	/// </summary>
	public void repopother(){
		
		// LE REPOP DE BASE
		GameObject[] spawnArea = GameObject.FindGameObjectsWithTag("Finish");
		Vector3 spawnSpot = spawnArea[Random.Range(0, spawnArea.Length)].transform.position;
		Instantiate( repop2, spawnSpot, Quaternion.identity);
		
	}

	IEnumerator  Start(){
		
		// Preloads an interstitial ad so it can be shown later without waiting.
		SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
		
		// One snapshot of every AnimationManager in the scene; order and ball_collider use it, so
		// managers created later are not included.
		objplayer = Object.FindObjectsOfType<AnimationManager>();
		
		
		// cam is the root of the main camera's hierarchy, so regame, outgame and combat_fini
		// switch the whole rig on and off.
		cam = Camera.main.transform.root.gameObject;
		
		// Creates the HIT_POS marker if none was assigned; On_TouchDown moves it to ground hits.
		if(hit_pos == null){
			hit_pos = new GameObject().transform ;
			hit_pos.name = "HIT_POS";
		}
				
		// on save la camera
		
		if(Camera.main != null){
			// Saved so Resest_Camera can return the view here.
			cam_start_pos = Camera.main.transform.position ;
			cam_start_rot = Camera.main.transform.rotation ;
		}
		
		if(invoke_finish != 0){
			Invoke("finish",invoke_finish);
		}
		
		yield return new WaitForSeconds (0.15f);
		
		// All three arrays receive the same Respawn-tagged set.
		start_pos = GameObject.FindGameObjectsWithTag ("Respawn");
		targetspawn = GameObject.FindGameObjectsWithTag ("Respawn");
		bonus = GameObject.FindGameObjectsWithTag ("Respawn");
		
		
		// Order matters: the car and player use Respawn points, then Create_Boss switches
		// start_pos to Finish points.
		if (create_car == true) {
			Create_car ();
		}
		if (create_player == true) {
			
			Create_Perso (1);
		}
		if (create_boss == true) {
			Create_Boss ();
		}
		// Each Invoke with zero delay defers create_bot rather than running it now; with
		// bot_nombre 3, three bots are queued.
		for (int i = 0; i < bot_nombre; i++) {
			Invoke ("create_bot", 0.0f);
		}
		yield return new WaitForSeconds (1.5f);
		info = "" ;
		// Update starts polling pads only from here.
		ready = true;
		
		
		yield return new WaitForSeconds (60.0f);
		
	}

	public void change(){
		
		
	}
	
	public void order(){
		
		foreach(AnimationManager element in objplayer){
			// Switches every collected manager to its Fun state.
			element.animationState = element.Fun;
		}
	}




	/// <summary>
	/// Scores a ball contact by the name of the object hit. Example: touching "out1" plays the
	/// whistle, adds 1 to score2, shows "out" for 0.5 s and flags a reset and a new service; "out2"
	/// does the same for score1. Contacts with the two terrains or the net change nothing, and any
	/// other name is only logged. Once finished, it returns at once.
	/// </summary>
	public IEnumerator ball_collider (Collision other) {

		if(isfinish == true){  yield break; }
		Debug.Log ("Ball_collider" + other.transform.gameObject.name );

		
		
		 bool reset = false ;
		
		if (other.transform.gameObject.name == "terrain1") {
		}
		
		else if (other.transform.gameObject.name == "terrain2") {
		}
		
		else if (other.transform.gameObject.name == "out1") {
			son_sifflet.Play ();
			score2 += 1;
			StartCoroutine (texto ("out"));
			reset = true;
			service = true;
		}
		
		else if (other.transform.gameObject.name == "out2") {
			score1 += 1;
			StartCoroutine (texto ("out"));
			son_sifflet.Play ();
			service = true;
			reset = true;
		}
		
		else if (other.transform.gameObject.name == "souslefillet") {
		}
		
		else {
			Debug.Log ("ON A BUGGG");
		}
		
		
		
		
		// The first side to reach 4 ends the match; the reset is cancelled so players stay where
		// they are, and youwin is set only when side 1 won.
		if (score1 == 4 || score2 == 4  ) {
			
			reset = false ;
			
			end = true ;

            if(score1 == 4){
                youwin = true;
            }
						
		}
		
		// Shows each side's score as its superscore label, e.g. score1 2 displays superscore[2].
		txt_p1.text = superscore[score1];
		txt_p2.text = superscore[score2];
		
		if(reset == true) {
			
			if(service_team == 1){
			}
			
			// Puts every player back in position, then waits 0.1 s before the end check.
			foreach(AnimationManager element in objplayer){
				element.resestpos();
			}

            	
			yield return new WaitForSeconds (0.1f);
			
		}
		

		
		if(end == true){
			StartCoroutine ("finish");
		}
	}
	
	/// <summary>
	/// Shows text in info for 0.5 s, then clears it.
	/// </summary>
	IEnumerator texto(string text){
		info = text;
		yield return new WaitForSeconds (0.5f);
		info = "" ;
	}
	
	public void txt_here(Vector3 pos){

	}
	
	
	/// <summary>
	/// Runs at most once: isfinish is set before the end canvas is loaded from Resources, and
	/// create_bot, bot_dead, the drag handlers and ball_collider check it.
	/// </summary>
	public virtual void finish(){
		
		if(isfinish == false){

            isfinish = true ;
			
			Instantiate(Resources.Load("Canvas_end"));
		}
	}

	
	
	
	/// <summary>
	/// Spawns the car prefab chosen by GameManager.me.incar at the first start point and sends
	/// objend to a random bonus point.
	/// </summary>
	public void Create_car(){
		GameObject spawnArea = start_pos[0];
		GameObject newCar = Instantiate( GameManager.me.car[GameManager.me.incar].iam, spawnArea.transform.position, spawnArea.transform.rotation);
		iam = newCar;
		newCar.name = "Car";
		objend.transform.position = bonus[Random.Range( 0, bonus.Length)].transform.position ;
	}
	
	
	/// <summary>
	/// The spawn point cycles with the level: inlevel 5 with 3 points gives index 2. The argument
	/// is stored in the new Basic_anim's iam, while this.iam, player and scriptplayer all switch to
	/// the newest character, so each pad's Start press replaces them.
	/// </summary>
	public void Create_Perso(int iam){
		
		GameObject spawnArea = start_pos[GameManager.me.inlevel%start_pos.Length];
		GameObject obj_perso = Instantiate( GameManager.me.perso[GameManager.me.inperso].iam, spawnArea.transform.position , spawnArea.transform.rotation);
		obj_perso.GetComponent<Basic_anim>().iam = iam ;
		this.iam = obj_perso ;
		player = obj_perso ;
		scriptplayer = obj_perso.GetComponent<Basic_anim>();
		
		obj_perso.name = "Perso";
		
		
		
	}

	

	/// <summary>
	/// Picks the boss prefab from the perso list by inlevel modulo its count, spawns it at the
	/// first Finish point and marks it as a bot.
	/// </summary>
	public void Create_Boss(){
		
		start_pos = GameObject.FindGameObjectsWithTag ("Finish");
		GameObject spawnArea = start_pos[0];
		GameObject obj_perso = Instantiate( GameManager.me.perso[GameManager.me.inlevel%GameManager.me.perso.Count].iam, spawnArea.transform.position, spawnArea.transform.rotation);
		obj_perso.name = "Boss";
		boss = obj_perso;
		scriptboss = obj_perso.GetComponent<Basic_anim> ();
		obj_perso.GetComponent<Basic_anim>().bot = true ;
	}
	
	
	public void sound_click(){
		son_push_bonus.Play ();
	}

	
	
	/// <summary>
	/// Six EasyTouch handlers are subscribed here; OnDisable and OnDestroy both remove them, and
	/// removing a handler that is not subscribed has no effect.
	/// </summary>
	void OnEnable(){
		EasyTouch.On_TouchDown += On_TouchDown ;
		EasyTouch.On_TouchUp += On_TouchUp ;
		EasyTouch.On_Drag += On_Drag;
		EasyTouch.On_DragStart += On_DragStart;
		EasyTouch.On_DragEnd += On_DragEnd;
		EasyTouch.On_TouchStart += On_TouchStart;
	}	
	
	void OnDisable(){
		// unsubscribe the touch events
		UnsubscribeEvent();
	}
	
	void OnDestroy(){
		// Unsuscribe the touch events
		UnsubscribeEvent();
		
	}
	
	void UnsubscribeEvent(){
		EasyTouch.On_TouchDown -= On_TouchDown ;
		EasyTouch.On_TouchStart -= On_TouchStart ;
		EasyTouch.On_TouchUp -= On_TouchUp ;
		EasyTouch.On_Drag -= On_Drag ;
		EasyTouch.On_DragStart -= On_DragStart ;
		EasyTouch.On_DragEnd -= On_DragEnd ;
	}
	
	[Header("----------DRAG SYSTEM---------")]
	public bool Drag_always ;
	
	public bool  hitscreen;
	public bool drag_left ;
	public bool drag_right ;
	public bool drag_up ;
	public bool drag_down ;
	public bool drag_end ;
	public Vector3 gesture_position ;
	public  int combo ; // le nombre de click rapide consecutif
	public GameObject PickObj ;
	
	public Vector2 Drag_vector ;
	public float drag_float ;
	
	public GameObject Drag_Obj ;
	public Collider2D Drag_Zone;
	
	public GameObject cam ;

	
	public virtual void On_DragStart( Gesture gesture) {
		
	}
	
	/// <summary>
	/// Only acts when Drag_always is set and the game is running. Diagonal swipes count as
	/// horizontal: UpRight and DownRight set drag_right, UpLeft and DownLeft set drag_left, and
	/// only pure Up or Down set the vertical flags. The flags are cleared 0.1 s later.
	/// </summary>
	public virtual void On_Drag(Gesture gesture){
		
		
		if (Drag_always == false) {
			return ;
		}
		if(isfinish == true) {  return ;  }
		
		Drag_vector = gesture.swipeVector;
		
		if (gesture.swipe.ToString() == "Left") {
			drag_left = true;
		} else if (gesture.swipe.ToString() == "Right") {
			drag_right = true;
		} else if (gesture.swipe.ToString() == "Up") {
			drag_up = true;
		} else if (gesture.swipe.ToString() == "Down") {
			drag_down = true;
		}else if (gesture.swipe.ToString() == "DownRight") {
			drag_right = true;
		}else if (gesture.swipe.ToString() == "DownLeft") {
			drag_left = true;
		}else if (gesture.swipe.ToString() == "UpLeft") {
			drag_left = true;
		}else if (gesture.swipe.ToString() == "UpRight") {
			drag_right = true;
		}
		Invoke("after_drag",0.1f);
	}
	
	/// <summary>
	/// hitscreen stays true from touch start to touch up, and PickObj holds the touched object in
	/// between.
	/// </summary>
	public virtual void On_TouchUp( Gesture gesture) {
		hitscreen = false;
		PickObj = null ;
	}

	
	public virtual void On_TouchStart( Gesture gesture) {
		hitscreen = true;
		if (gesture.pickedObject != null) {
			if(send_hit == true){ gesture.pickedObject.SendMessage("hitme", SendMessageOptions.DontRequireReceiver); }
			PickObj = gesture.pickedObject ;
		}
	}
	
	/// <summary>
	/// Unlike On_Drag, this ignores Drag_always; it records the swipe angle, zeroes Drag_vector and
	/// maps directions the same way.
	/// </summary>
	public virtual void On_DragEnd(Gesture gesture) {
		
		if(isfinish == true) {  return ;  }
		
		
		drag_float = gesture.GetSwipeOrDragAngle ();

		
		Drag_vector = Vector2.zero ;
		
		Debug.Log("" + gesture.swipe.ToString() );



		if (gesture.swipe.ToString() == "Left") {
			drag_left = true;
		} else if (gesture.swipe.ToString() == "Right") {
			drag_right = true;
		} else if (gesture.swipe.ToString() == "Up") {
			drag_up = true;
		} else if (gesture.swipe.ToString() == "Down") {
			drag_down = true;
		}else if (gesture.swipe.ToString() == "DownRight") {
			drag_right = true;
		}else if (gesture.swipe.ToString() == "DownLeft") {
			drag_left = true;
		}else if (gesture.swipe.ToString() == "UpLeft") {
			drag_left = true;
		}else if (gesture.swipe.ToString() == "UpRight") {
			drag_right = true;
		}
		
		Invoke("after_drag",0.1f);
		
		
		
	}
	
	
	/// <summary>
	/// Clears the four direction flags; drag_end is left unchanged.
	/// </summary>
	public virtual void after_drag () {
		drag_left = false ;
		drag_right = false ;
		drag_up = false ;
		drag_down = false ;
		
	}
	
	
	public int bot_nombre ;
	public GameObject[] bot ;
	public int look_here ;
	
	public LayerMask layer_ground;
	public LayerMask layer_other;
	public Transform hit_pos ;

	
	public GameObject bot_cow ;
	
	public GameObject gopos ;
	
	public Text txt_info ;
	
	public bool shoot_ready  ;
	
	public GameObject bouton_shoot ;


	/// <summary>
	/// Casts from the touch point up to 5000 units against layer_ground; the HIT_POS marker moves
	/// only if the left mouse button is also held.
	/// </summary>
	public virtual void On_TouchDown( Gesture gesture) {
		
		if (can_move == false) {
			return ;
		}

		if (isfinish == false) {
			
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(gesture.position); // ray to touch position
			
			if (Physics.Raycast(ray, out hit, 5000, layer_ground.value)) {
				
				if (Input.GetMouseButton(0)) {
					
					hit_pos.transform.position = hit.point ;

				}
				Debug.Log("easy");
				
			}
			
			
		}
	}
	
	public Use Last_Use ;
	
	public float Cam_fov ;
	
	public float Cam_Speed ;
	
	
	public GroupUi UIlife;
	
	public int life ; // la vie sur le bouton player
	
	public GameObject bouton_dynamite ;
	
	public GameObject bouton_start_fight;
	public GameObject bouton_start_shop;
	
	
	public Basic_anim scriptplayer;
	
	
	[Header("Camera")]
	public GameObject camera_look_here;
	
	Vector3 cam_start_pos;
	Quaternion cam_start_rot;
	
	public Vector3 pp_start_pos;
	public Quaternion pp_start_rot;
	
	public Text combo1;
	public Text combo2;
	
	public GameObject boss ;
	
	public bool youwin ;
	
	public void invo_quit() {
		
		// Increments the stored counter for the current level.
		GameManager.me.lvl[GameManager.me.inlevel]++;
	}
	
	public AudioSource son_bonus ;
	public AudioSource son_best ;
	
	/// <summary>
	/// Spawns a random bot prefab at a random targetspawn point and, when it has Basic_anim, sets
	/// its iam to 0 and life to 4.
	/// </summary>
	public void create_bot(){

		
		if(isfinish == true) {  return ;  }

		
		GameObject bot_i = bot[Random.Range(0,bot.Length)] ;
		GameObject spawn = targetspawn[Random.Range(0, targetspawn.Length)];
		GameObject bot_x = Instantiate(bot_i, spawn.transform.position, spawn.transform.rotation);
		
		if(bot_x.GetComponent<Basic_anim>() != null ){
			bot_x.GetComponent<Basic_anim>().iam = 0 ;
			bot_x.GetComponent<Basic_anim>().life = 4;
		}

	}
	

	
	/// <summary>
	/// Removes one life, ends the game at 0 or below, then still updates the life display.
	/// </summary>
	public void hit_player(){
		scriptplayer.life -- ;
		if (scriptplayer.life <= 0 ){ finish();}
		
		UIlife.change(scriptplayer.life);
	}
	
	public void addscore(){
		// The integer range excludes its max, so this adds 77 to 110.
		score += Random.Range(77,111);
		objend.transform.position = bonus[Random.Range( 0, bonus.Length)].transform.position ;
		if(son_take_bonus != null ){ son_take_bonus.Play(); }
	}
	
	public void hitcar(int sp) {
		Debug.Log("Car Hit");
		
		
	}
	
	public void crash() {
		finish();
	}

	
	IEnumerator ready_to_fight(){
		
		yield return new WaitForSeconds (0.1f);
		
		
	}
	
	/// <summary>
	/// Returns the controlled object to its saved pose, allows movement again and resumes the
	/// player's navigation.
	/// </summary>
	public void back_in_pose (){
		
		gopos = null ;
		can_move = true ;
		iam.transform.position = pp_start_pos ;
		iam.transform.rotation = pp_start_rot ;
		scriptplayer.nav.Resume();
		
	}
	

	/// <summary>
	/// shoot_ready makes this run once per armed duel. Losing costs one life and zeroes money; at 0
	/// life the player dies and the game finishes, otherwise combat_fini restores normal play.
	/// </summary>
	public void after_shoot (){
		
		if(shoot_ready == false){
			return ;
		}
		
		shoot_ready = false;
		Debug.Log("bot_Shoot");
		scriptplayer.life -- ;
		GameManager.me.money = 0;
		if(scriptplayer.life <= 0){
			player.GetComponent<Animator>().Play("dead");
			bot_cow.GetComponent<Animator>().Play("hit");
			finish();
		}else {
			player.GetComponent<Animator>().Play("hit");
			bot_cow.GetComponent<Animator>().Play("hit");
			StartCoroutine("combat_fini");
		}
		player.BroadcastMessage("sf", SendMessageOptions.DontRequireReceiver);
		bot_cow.BroadcastMessage("sf", SendMessageOptions.DontRequireReceiver);
	
	}

	/// <summary>
	/// Hides the shoot button, waits 1.5 s, removes the opponent, switches back to the main camera
	/// rig and re-enables player control.
	/// </summary>
	IEnumerator combat_fini(){
		bouton_shoot.GetComponent<ETCButton>().visible = false;
		yield return new WaitForSeconds (1.5f);
		Destroy(bot_cow);
		cam.SetActive (true);
		cam_player.SetActive (false);
		scriptplayer.enabled = true;
	}
	
	/// <summary>
	/// Winning the duel gives 1500 to 2999 points, drops loot and refills life and Energie to 5.
	/// </summary>
	public void player_shoot (){
		if(shoot_ready == false){  return ; }
		
		shoot_ready = false ;
		
		Debug.Log("Player_Shoot");
		
		score += Random.Range(1500, 3000 ) ;
		
		invo.me.drop_loot();

		scriptplayer.life = 5 ;
		scriptplayer.Energie = 5 ;
		player.BroadcastMessage("sf", SendMessageOptions.DontRequireReceiver);
		bot_cow.BroadcastMessage("sf", SendMessageOptions.DontRequireReceiver);
		player.GetComponent<Animator>().Play("Cowboy");
		player.GetComponent<Animator>().Play("hit");
		bot_cow.GetComponent<Animator>().Play("dead");
		player.BroadcastMessage("sf", SendMessageOptions.DontRequireReceiver);
		bot_cow.BroadcastMessage("sf", SendMessageOptions.DontRequireReceiver);
		
		StartCoroutine ("combat_fini");
		
		
	}
	
	IEnumerator dynamit (){
		
		Instantiate(Grenade, player.transform.position , Quaternion.identity);
		
		yield return new WaitForSeconds (1f);
		
	}
	
	/// <summary>
	/// Restores the camera pose saved in Start and clears the look target.
	/// </summary>
	public void Resest_Camera(){
		
		Camera.main.transform.position = cam_start_pos ;
		Camera.main.transform.rotation = cam_start_rot ;
		camera_look_here = null ;
	}
	
	/// <summary>
	/// regame and outgame form a pair: regame shows the camera rig and menu and calls Food every 30
	/// s after a first 30 s wait; outgame hides them, opens the inventory and cancels Food.
	/// </summary>
	public void regame (){
		
		Debug.Log("READY");
		
		cam.SetActive(true);
		menu_player.SetActive(true);
		scriptplayer.InvokeRepeating("Food" ,30, 30);
		
	}
	
	public void outgame (){
		
		Debug.Log("INfo");
		
		cam.SetActive(false);
		menu_player.SetActive(false);
		
		invo.me.TryOpen();
		scriptplayer.CancelInvoke("Food");
		
		
		
	}
	
	
	void Update () {
		
		if(ready == false){
			return ;
		}
		
		for(int i = 0; i < inpot.Count; i++){
			inpout(i);
		}
		
	}
	
	
	
	/// <summary>
	/// Adds 88 to 120 points and schedules a replacement bot 3 s later, keeping the bot count
	/// steady.
	/// </summary>
	public void bot_dead(){
		if(isfinish == true) {  return ;  }
		score += Random.Range ( 88, 121 );
		Invoke ("create_bot", 3.0f);
	}

	
	
	public  int caminpos;
	
	public GameObject[] camopose;
	
	public void change_cam_pos ()
	{
		// Cycles through the preset poses: with 3 presets, index 2 wraps to 0. The field of view
		// is taken from the preset's localScale.x.
		caminpos = (caminpos + 1) % camopose.Length;
		
		
		Camera.main.fieldOfView = camopose[caminpos].transform.localScale .x;
		
		Camera.main.transform.position = camopose[caminpos].transform.position;
		Camera.main.transform.rotation = camopose[caminpos].transform.rotation;
		
		
	}
	
	private bool canchange ;

	/// <summary>
	/// canchange allows one swap per frame; it is reset in LateUpdate. Leaving the car places the
	/// player at pos_out and shows the on-foot camera and controls; entering hides the player and
	/// makes car the controlled object.
	/// </summary>
	public void ChangeCam (){
		
		if(canchange == false){
			
			canchange = true ;
			
			if (is_on == true ) {
				is_on = false ;
				
				Control_car.SetActive(false);
				cam_car.gameObject.SetActive (false);
				cam_player.gameObject.SetActive (true);
				Control_player.SetActive(true);
				
				player.transform.position = pos_out.transform.position;
				player.transform.rotation= pos_out.transform.rotation;
				player.SetActive (true);
				Debug.Log("Player Move");
				
				iam = player ;
				
			}else if (is_on == false) {
				Debug.Log("Enter Car");
				is_on = true ;
				cam_car.gameObject.SetActive (true );
				Control_car.SetActive(true);
				cam_player.gameObject.SetActive (false);
				Control_player.SetActive(false);
				
				player.SetActive (false);
				iam = car ;
				
			}
			
		}
		
		
		
	}
	
	/// <summary>
	/// Gives the boost button a random icon for both states, shows and enables it, and adds 100 to
	/// 249 points.
	/// </summary>
	public void take_bonus(){
		int bonus_rand = Random.Range(0, sprite.Length);
		bt_boost.normalSprite = sprite[bonus_rand] ;
		bt_boost.pressedSprite = sprite[bonus_rand] ;
		bt_boost.activated = true ;
		bt_boost.visible = true ;
		son_take_bonus.Play ();
		score += Random.Range(100, 250);
	}

	/// <summary>
	/// Input names take the pad index as a suffix; pad 1 reads "L_XAxis_1", so every name must
	/// exist in the Input Manager. Holding Start on a pad that has not joined spawns a character
	/// whose Basic_anim iam is that index.
	/// </summary>
	public void inpout(int iam){
		inpot[iam].h = Input.GetAxisRaw("L_XAxis_"+iam);  
		inpot[iam].v = Input.GetAxisRaw("L_YAxis_"+iam);   
		inpot[iam].h2 = Input.GetAxisRaw("R_XAxis_"+iam);
		inpot[iam].v2 = Input.GetAxisRaw("R_YAxis_"+iam);
		inpot[iam].h3 = Input.GetAxisRaw("DPad_XAxis_"+iam);
		inpot[iam].v3 = Input.GetAxisRaw("DPad_YAxis_"+iam);
		inpot[iam].trigger_R  = Input.GetAxisRaw("TriggersR_"+iam);
		inpot[iam].trigger_L  = Input.GetAxisRaw("TriggersL_"+iam);
		
		inpot[iam].bta =  Input.GetButton("A_"+iam); 
		inpot[iam].btb =  Input.GetButton("B_"+iam); 
		inpot[iam].btx =  Input.GetButton("X_"+iam); 
		inpot[iam].bty =  Input.GetButton("Y_"+iam); 
		inpot[iam].big_L =  Input.GetButton("big_L"+iam); 
		inpot[iam].big_R =  Input.GetButton("big_R"+iam); 
		inpot[iam].lsa =  Input.GetButton("LB_"+iam); 
		inpot[iam].rsa =  Input.GetButton("RB_"+iam); 
		inpot[iam].start =  Input.GetButton("Start_"+iam); 
		inpot[iam].back=  Input.GetButton("Back_"+iam); 
		
		inpot[iam].bt_down = "A_"+iam;
		
		if(Input.GetButton("Start_"+iam) && inpot[iam].play == false ){
			Create_Perso(iam);
			inpot[iam].play = true;
		}
		
		
		
	}
	
	/// <summary>
	/// Returns the nearest object closer than 1000 units to pos, or null if the list is empty or
	/// everything is at least that far.
	/// </summary>
	public GameObject proche(List<GameObject> arrayPlayers , Vector3 pos ){
		GameObject closest = null;
		float distance = 1000f ;
		foreach (GameObject other in arrayPlayers )
		{
			float cur_distance = Vector3.Distance(other.transform.position, pos );
			if ( cur_distance < distance )
			{
				distance = cur_distance ;
				closest = other ;
				
			}
		}
		return closest ;
	}
	
	
	void LateUpdate () {
		
		// ChangeCam swaps at most once a frame.
		canchange = false ;
	}
}

/*
 * While easy.me.PickObj is this object, it follows easy.me.hit_pos, clamped to the ZONE collider's
 * bounds. Otherwise it drifts toward a random start_pos, which rand re-picks. When released after
 * a pick, drop reports iam to invo, runs use.after_hit and destroys the object.
 */
using UnityEngine;

public class PlayerLoot : MonoBehaviour {

	
	public float speed;
	
	public int iam;
	
	public Collider2D coll;
	public Vector3 randpos;
	
	
	public bool select;
	
	public Use use;
	
	void Start () {
	
		Invoke("rand",1f);
		coll =GameObject.Find("ZONE").GetComponent<PolygonCollider2D>();
		this.gameObject.tag = "Player";
		this.name  = iam.ToString(); 
	}
	
	public void rand(){
	   
	   randpos = easy.me.start_pos[Random.Range(0,easy.me.start_pos.Length )].transform.position;
	   
	  
	   
	   
	   // Int Random.Range excludes 2, so rand reschedules itself after 1 s.
	   Invoke("rand",Random.Range(1,2));
	 // coll is set in Start, and again here.
	 coll =GameObject.Find("ZONE").GetComponent<PolygonCollider2D>(); 
	}
	
	// Update is called once per frame
	void Update () {
		
		if (this.gameObject == easy.me.PickObj){
			select = true;
			
		this.gameObject.transform.position = coll.bounds.ClosestPoint(easy.me.hit_pos.transform.position );
		
		}else{
		
		if(select){drop();}
		this.transform.position = Vector3.MoveTowards(this.transform.position,randpos,Time.deltaTime * speed);
		}
	}
	
	public void drop(){
	
	invo.me.drop_this_loot(iam);
	       use.after_hit();
	       Destroy(this.gameObject);
	}
}

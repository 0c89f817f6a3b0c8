/*
 * Gives an object hit points that drop with damage calls and with each collision. Once below zero,
 * it spawns easy.me.explosion and either calls easy.me.crash for the player or destroys itself.
 */
using UnityEngine;

public class Obj_Explo : MonoBehaviour {

	public bool player;
	
	public int life = 50;
	public void takedmg(int dmg){
			
			life -= dmg;
			
			if(life < 0 ){
				
			Instantiate(easy.me.explosion, this.transform.position, Quaternion.identity);
				
				
				if(player){easy.me.crash();}else if(!player){Destroy(this.gameObject);}
			}else{
			}
   
	}
	
void OnCollisionEnter(Collision collision) {
		
		
      if(collision.contacts.Length > 0){
        
	 life--;
		  if(life < 0){
			              
		           
		  
		        
		  if(player){  
		easy.me.crash();
		
		   }else{Destroy(this.gameObject);}
		  
		Instantiate(easy.me.explosion, this.transform.position, Quaternion.identity);
		
	     // Int Random.Range excludes 111, so a collision kill adds 77 to 110 points.
	     easy.me.score += Random.Range(77,111);
		 
		 }
	 
	 }
 }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

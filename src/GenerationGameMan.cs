/*
 * Copies the inspector lists objiam and objiampresent, index by index, into GameManager.me's
 * perso, car or weapon entries, as chosen by the Perso, Car and Weapon flags. It also rolls the
 * agility, defence and strength bonuses when their boost flags are set. The loop runs over
 * objiampresent.Count, so objiam needs at least as many entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class GenerationGameMan : MonoBehaviour
{
  	public GameManager gg;
	public  List< GameObject> objiam;
	public  List< GameObject> objiampresent;
	public  List< string> namelist;
	public GameObject obj;
	public int Count;
	public string base_name;
	
	public int evry10;
	
	public int g;
	public int mutltiplication;
	
	public int base_agi;
	public int base_def;
	public int base_str;
	
	public int bonus_agi;
	public int bonus_def;
	public int bonus_str;
	
    public bool boost_agi;
    public bool boost_str;
	public bool boost_def;
	
	public bool Perso;
	public bool Car;
	public bool Weapon;
	
	void Start ()
	{
	
		for(int i = 0; i < objiampresent.Count; i++){
			if(Perso==true){
							
									// Grows perso with a new Stuff so that index i exists. A null
									// slot in either inspector list leaves the stored value
									// unchanged.
									if(GameManager.me.perso.Count<=i){
                                       GameManager.me.perso.Add (new GameManager.Stuff());
									}
									if(objiam[i]!= null ){
										GameManager.me.perso[i].iam = objiam[i];
									}
									if(objiampresent[i]!=null){
										GameManager.me.perso[i].iampresent = objiampresent[i];
									}
								
			}
		
		if(Car==true){
								if(objiam[i]!= null ){
										GameManager.me.car[i].iam = objiam[i];
									}
									if(objiampresent[i]!=null){
										GameManager.me.car[i].iampresent = objiampresent[i];
									}
		}
		
		if(Weapon==true){
									if(GameManager.me.weapon.Count<=i){
                                       GameManager.me.weapon.Add (new GameManager.Stuff());
									}
									if(objiam[i]!= null ){
										GameManager.me.weapon[i].iam = objiam[i];
									}
									if(objiampresent[i]!=null){
										GameManager.me.weapon[i].iampresent = objiampresent[i];
									}
		}
		
		
				if(boost_agi == true ){
				// Each pass overwrites the bonus, so only the last index counts. With 5 entries, i
				// ends at 4, and Random.Range(2f, 4f) cast to int adds 2 to 4, giving 6 to 8.
				bonus_agi = i+ (int)Random.Range( i * 0.5f , i);      			
				}
				if(boost_def == true ){
				bonus_def = i+ (int)Random.Range( i * 0.5f , i);      			
				}
				if(boost_str == true ){
				bonus_str = i + (int)Random.Range( i * 0.5f , i);      			
				}
		}
		
	}
	
	public void create ()
	{
	
		 
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
    
	}
}

/*
 * Fires missile prefabs from the muzzle point on a cooldown, automatically each frame while shoot
 * is set or through direct calls to oneshoot. An optional muzzle-flash object is parented to the
 * muzzle, shown on each shot and hidden 0.15 s later by next_frame. Start sets taged to the
 * opposing tag: "orc" for "hum", and the reverse.
 */
using UnityEngine;
using System.Collections;

public class Weapon : MonoBehaviour
{
	
	public float nextFire;
	public float fireRate;
	public GameObject shoot_pos;
	public GameObject missile;
	public GameObject effect;
	public GameObject target;
	public int atk = 1;
	public float speed = 10f;
	public bool shoot;
	public bool homming;
	public AudioClip[] sound;
	public string taged;
	public GameObject obj_effect;
	public Transform hand;
	// Use this for initialization
	void Start () {

		if(effect != null)
		{
			// The flash is created once here, not on every shot, and then toggled with SetActive.
			obj_effect = Instantiate(effect,shoot_pos.transform.position,shoot_pos.transform.rotation);
			obj_effect.transform.parent = shoot_pos.transform;
			StartCoroutine("next_frame");
		}
		else
		{
			StartCoroutine("next_frame");
		}

		if(gameObject.tag == "hum")
		{
			taged = "orc";
		}
		
		else if(gameObject.tag == "orc")
		{
			taged = "hum";
		}
	}

	public void oneshoot()
	{

		if (Time.time > nextFire)
		{
		

			// For example, with fireRate 0.5 and a shot at time 10, the next shot is refused until
			// Time.time passes 10.5.
			nextFire = Time.time + fireRate;

			GameObject shot = Instantiate(missile, shoot_pos.transform.position, shoot_pos.transform.rotation);
			// The missile takes the shooter's tag, so it carries the shooter's side.
			shot.tag = gameObject.tag;
			
			shot.GetComponent<Missile>().speed = speed;
			shot.GetComponent<Missile>().atk = atk;
			shot.GetComponent<Missile>().obj = gameObject;
			shot.GetComponent<Missile>().homming = homming;
			
			if(sound.Length != 0)
			{
			// The int overload of Random.Range excludes the max, so the index stays in
			// 0..Length-1.
			int random = UnityEngine.Random.Range(0, sound.Length);
			gameObject.GetComponent<AudioSource>().clip = sound[random];
			gameObject.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.9f, 1.1f);
			gameObject.GetComponent<AudioSource>().Play();	
			}
			if(obj_effect != null)
			{
				obj_effect.SetActive(true);
				StartCoroutine("next_frame");
			}
			Destroy(shot, 5.0f);		

		}
	}
	
	IEnumerator next_frame()
	{
		yield return new WaitForSeconds (0.15f);

		if(obj_effect != null) obj_effect.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if (Time.time > nextFire && shoot)
		{
			oneshoot();
		}
	}



}

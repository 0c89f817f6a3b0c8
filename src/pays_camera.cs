using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;



[ExecuteInEditMode]
public class Pays : MonoBehaviour {

	//nom des villes
	public string[] city;
	//country
	public string country;
	public Sprite flag;
	//les cities	
	public List<Transform> obj_city;
	private Lexic.NameGenerator namegen;
	// Use this for initialization
	void Start () {
		foreach(Transform t in obj_city)
		{
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
[ExecuteInEditMode]
public class pays_camera : MonoBehaviour {


	public Pays selection;//pays en cours de sélection
	public List<Pays> Level;//liste de pays
	public List<Transform> lvl;//liste des petits
	public int select;//nombre de pays à sélection aléatoire
	public Transform me;//chaque petit
	public Text txt_city;
	public Text txt_pays;
	public Text txt_gold;
	public Text txt_atk;
	public Image flag;
	public GameObject Star;
	public bool ready = false;
	public GameObject Loading;
	public float Distance;
	public Sprite fake_flag;
	// Use this for initialization
	void Start () {
	
		Level = FindObjectsOfType<Pays>().ToList();//proba
		lvl.Clear();
		for(int p = 0; p < Level.Count; p++)
		{
			foreach(Transform t in Level[p].obj_city)
			{
			lvl.Add(t);
			}

		}
		select = UnityEngine.Random.Range(0,lvl.Count);
	}
	
	// Update is called once per frame
	void Update () {
		if(!ready)
		{
			me =lvl[select].transform ;//chaque pays
			selection =lvl[select].parent.GetComponent<Pays>() ;//obj pays
			Vector3 pos = lvl[select].transform.localPosition;//position du petit
			pos += lvl[select].transform.up*Distance;//décallage up
			transform.position = pos;//position camera
			
			txt_city.text = me.name;//récup le nom
			txt_pays.text = selection.name;//récup le nom
		
			if(selection.flag == null)
			{
					flag.sprite = fake_flag;
			}
			else
			{
				flag.sprite = selection.flag;
			}
			transform.LookAt(Vector3.zero);
			if(ETCInput.GetButtonDown("droite"))
			{
				select ++;
			}
			if(ETCInput.GetButtonDown("gauche"))
			{
				select --;
			}
		}
		txt_gold.text = GameManager.me.money.ToString();
		if(select < 0)
		{
			select = lvl.Count-1;
		}
		if(select >= lvl.Count)
		{
			select = 0;
		}
		
		if(GameManager.me.lvl[select] != 0)
		{
			Star.SetActive(true);
		}
		else
		{
			Star.SetActive(false);
		}
		
		if(ETCInput.GetButton("START"))
		{
			Loading.SetActive(true);
			ready = true;

			GameManager.me.inlevel = select;
			Application.LoadLevel("Level1");

			
		}
	}
	
}

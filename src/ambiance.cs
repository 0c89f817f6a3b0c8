/*
 * Sets the skybox and fog colour once at start: randomly when random is set, otherwise from
 * GameManager's current level index wrapped by array length.
 */
using UnityEngine;

public class ambiance : MonoBehaviour {

	public Color[] collight;
	public Color[] colambiance;
	public Color[] colfog;
	public Material[] mat;
	public Material[] sky;
	public Light light;
	public bool random;
	public Material matmap;
	public Texture2D[] colormat;
	// Use this for initialization
	void Start () {
		 Color col = Color.black;
		if(random)
		{
			col = colfog[Random.Range(0,colfog.Length)];
			RenderSettings.skybox = sky[Random.Range(0,sky.Length)];//start random
		}
		else
		{

			// For example, inlevel 5 with 3 skyboxes gives index 2.
			RenderSettings.skybox = sky[GameManager.me.inlevel%sky.Length];
			col = colfog[GameManager.me.inlevel%colfog.Length];
		}
		RenderSettings.fogColor = col;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class Help_Active : MonoBehaviour {
	
	public bool active; 
	// Use this for initialization
	void Awake () {
		gameObject.SetActive(!active);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

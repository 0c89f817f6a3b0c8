using UnityEngine;

public class hideatend : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (easy.me.isfinish == true ) {
		
			gameObject.SetActive(false);
		}
	}
}

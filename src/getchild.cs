using UnityEngine;

[ExecuteInEditMode]
public class getchild : MonoBehaviour {

	public bool read;
	void Start () {
	RaycastHit hit;
	Vector3 origin = transform.position;
	origin.y--;

	Vector3 dir = Vector3.up;
	if(Physics.Raycast(origin,dir,out hit))//max = the closest point's
	{

		transform.parent=hit.transform;
			

	}
		DestroyImmediate(this);
	}
	
	
	// Update is called once per frame
	void Update () {
		
	}
}

/*
 * Turns this UI arrow each frame toward easy.me.objend as seen from easy.me.iam: Atan2 of the
 * target's local x and z gives the angle, applied negated as z rotation; it hides otherwise.
 */
using UnityEngine;
using UnityEngine.UI ;


public class flechelook : MonoBehaviour {

	public RectTransform rec ;
	public Image img ;
		
	void  Start (){
		rec = gameObject.GetComponent<RectTransform>();
		img = gameObject.GetComponent<Image>() ;

		
	}
	
	void  LateUpdate (){

		
		if (easy.me.objend && easy.me.iam != null) {
			
			Vector3 dir = rec.eulerAngles ;
			
			Vector3 pos = easy.me.objend.transform.position;
			Vector3 localPos = easy.me.iam.transform.InverseTransformPoint(pos);
			
			float degree = Mathf.Atan2(localPos.x, localPos.z) * Mathf.Rad2Deg;
			dir.z = -degree ;

			rec.eulerAngles = dir ;
			
			
			img.enabled = true ;
			
			
		}else {
			
			
			img.enabled = false ;
			
		}
		
	}
}

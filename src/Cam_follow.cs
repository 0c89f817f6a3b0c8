using UnityEngine;

public class Cam_follow : MonoBehaviour {

	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	/// <summary>
	/// LateUpdate runs after the car has moved this frame.
	/// </summary>
	void LateUpdate () {
	// With no car the camera stays where it is.
	if(easy.me.car== null){
	
		return;
	}
	
	
	target = easy.me.car.transform;
	
		// Calculate the current rotation angles
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Only the damped yaw is used, so the car's pitch and roll do not move the camera.
		transform.position -= currentRotation * Vector3.forward * distance;
			
		// Set the height of the camera
		var pos = transform.position;
			// The height is replaced after the offset so that it damps on its own.
			pos.y = currentHeight;
			transform.position = pos;
			transform.LookAt (target);
	}
	
void OnCollisionEnter(Collision other) {
    Debug.Log("cam hit");
    // Collisions must not push the camera, because its position is rewritten every LateUpdate.
    GetComponent<Rigidbody>().velocity =Vector3.zero ;
    GetComponent<Rigidbody>().angularVelocity = Vector3.zero ;
}
}

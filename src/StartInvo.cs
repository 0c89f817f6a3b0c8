using UnityEngine;


public class StartInvo : MonoBehaviour {
    // Use this for initialization
    void Start () {

        // after is called by name 0.1 s later, so renaming the method breaks the call without an
        // error.
        Invoke("after", 0.1f);
	}

    public void after()
    {
        invo.me.TryOpen();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

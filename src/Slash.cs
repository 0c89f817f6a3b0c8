using UnityEngine;

/// <summary>
/// This has no behaviour yet. Start and Update are both empty.
/// </summary>
public class Slash : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}
}

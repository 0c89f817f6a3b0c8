/*
 * Tracks whether the player may exit, and only while easy.me.is_on. Staying in any trigger clears
 * ready and hides Control_enter; leaving a trigger sets ready and shows it.
 */
using UnityEngine;

public class check_if_can_out : MonoBehaviour
{
	public bool ready;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void OnTriggerStay(Collider Other)
    {
        if (easy.me.is_on)
        {
            ready = false;
            easy.me.Control_enter.SetActive(false);
        }
               
    }

    void OnTriggerExit(Collider Other)
    {
        if (easy.me.is_on)
        {
            ready = true;
            easy.me.Control_enter.SetActive(true);
        }

    }
}

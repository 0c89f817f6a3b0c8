/*
 * Decides once in Start, according to atstart, whether this object stays active: by time since
 * level load, by local x position, or by the finish and pow values of two shared singletons.
 */
using UnityEngine;

public class Sactive : MonoBehaviour
{
/// <summary>
/// Manage Activation and deactivation
/// </summary>


public enum Do
	{
		time,
		Distance,
		rand,
		isfinish,
		pow,
		life,
		nothing,
	}

	public Do atstart;
	public Do inupdate;

	// Use this for initialization
	void Start ()
	{

		InvokeRepeating ("fake", 0.1f, 0.1f);
		if (atstart == Do.time)
		{
			// Objects that start after 2.5 s of the level are hidden, and earlier ones are forced
			// active.
			if (Time.timeSinceLevelLoad > 2.5f)
			{
				gameObject.SetActive (false);
			}
				else
			{
				gameObject.SetActive (true);
			}
		}
				if (atstart == Do.Distance)
				{
						if (transform.localPosition.x > -10)
						{
								gameObject.SetActive (false);
						}
				}
				else
				if (atstart == Do.isfinish)
				{
						if (easy.me.isfinish == true) gameObject.SetActive (false);
				}
				else
				if (atstart == Do.pow)
				{
						if (GameManager.me.pow == 0 ) gameObject.SetActive (false);
				}
		else
			if (atstart == Do.life)
		{
		}

				
	}
	void fake()
	{//useless
	}
	// Update is called once per frame
	void Update ()
	{
	}
}

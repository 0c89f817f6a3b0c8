/*
 * Instantiates the Resources prefab GameManager on Awake while GameManager.me is null.
 */
using UnityEngine;

public class CheckGameManager : MonoBehaviour {



	void Awake()
    {
        if (GameManager.me == null)
        {
			var go = (GameObject)Instantiate(Resources.Load("GameManager"));
			
			go.name = "GameManager";
        }
    }
}

/*
 * At Start, turns on one of the mat objects. It is picked by level number modulo the array length
 * when bylvl is set, and at random otherwise.
 */
using UnityEngine;

public class HideBylvl : MonoBehaviour {

	public GameObject[] mat;
	
	public int plus;
	public int onmat;
	
	public bool bylvl =true;
	void Start () {
	
        if(bylvl ){
		// Level 7 with 3 objects activates index 1.
		mat[(GameManager.me.inlevel)%mat.Length ].SetActive(true);
		}else{
		mat[Random.Range(0,mat.Length) ].SetActive(true);
        }
	}
	
	 public static   void ShuffleArray<T>(T[] arr) {
        for (int i = arr.Length - 1; i > 0; i--) {
            int r = Random.Range(0, i + 1);
            T tmp = arr[i];
            arr[i] = arr[r];
            arr[r] = tmp;
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Picks a material for this renderer in Start, either stepping through mat by level number plus an
 * offset from distance to the origin, or at random.
 */
using UnityEngine;

public class matbylvl : MonoBehaviour
{
	public Material[] mat;
	public bool bylvl;
	public int plus;
	public int onmat;
	// Use this for initialization
	void Start ()
	{
		// At distance 320 from the origin, plus grows by 2.
		plus += (int)Vector3.Distance(Vector3.zero,transform.position)/150;
		if (bylvl == true) GetComponent<Renderer>().material = mat[(GameManager.me.inlevel+plus)%mat.Length];
		else GetComponent<Renderer>().material = mat[Random.Range(0, mat.Length)];
	}
	public static void ShuffleArray<T>(T[] arr)
	{
		for (int i = arr.Length - 1; i > 0; i--) {
			int r = Random.Range(0, i + 1);
			T tmp = arr[i];
			arr[i] = arr[r];
			arr[r] = tmp;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}

/*
 * Starts three endless coroutines that each wait 3 seconds and then act once per second on
 * UniqueObjectManager's objects. One keeps the count of created objects near ten by destroying or
 * instantiating at random. One reparents the first created object, and one rescales a random scene
 * object.
 */
using UnityEngine;
using System.Collections;

public class UniqueGameLogic : MonoBehaviour {
	
	//-------------------------------------------------------------------------
	public void Start()
	{		
		StartCoroutine(DestroyOrCreateRoutine(3, 1));
		StartCoroutine(ScaleRoutine(3, 1));
		StartCoroutine(MakeChildRoutine(3, 1));
	}
	
	//-------------------------------------------------------------------------
	public IEnumerator DestroyOrCreateRoutine(float delaySeconds, float runEverySeconds)
	{
		yield return new WaitForSeconds(delaySeconds);
		
		while(true)
		{
			// Above 9 a random created object is destroyed; otherwise a random prefab is spawned
			// within 10 units of the origin.
			if(UniqueObjectManager.CreatedObjects.Count > 9)
			{
				UniqueObjectManager.DestroyObject(UniqueObjectManager.CreatedObjects[Random.Range(0, UniqueObjectManager.CreatedObjects.Count)]);
			}
			else
			{
				UniqueObjectManager.InstantiatePrefab(UniqueObjectManager.Prefabs[Random.Range(0, UniqueObjectManager.Prefabs.Length)].name, Random.insideUnitSphere * 10, Random.rotation);
			}

			yield return new WaitForSeconds(runEverySeconds);
		}
	}
	
	//-------------------------------------------------------------------------
	public IEnumerator MakeChildRoutine(float delaySeconds, float runEverySeconds)
	{
		yield return new WaitForSeconds(delaySeconds);
		while (true)
		{
			if(UniqueObjectManager.CreatedObjects.Count > 4)
			{
				// Random.Range with ints excludes the upper bound and starts at 1, so index 0 is
				// never its own parent. With 5 objects the new parent is one of indices 1 to 4.
				UniqueObjectManager.CreatedObjects[0].transform.parent = UniqueObjectManager.CreatedObjects[Random.Range(1, UniqueObjectManager.CreatedObjects.Count)].transform;	
			}

			yield return new WaitForSeconds(runEverySeconds);
		}
	}
	
	//-------------------------------------------------------------------------
	public IEnumerator ScaleRoutine(float delaySeconds, float runEverySeconds)
	{
		yield return new WaitForSeconds(delaySeconds);
		while (true)
		{
			// The scale is a random point inside the unit sphere, so components can be negative or
			// near zero.
			UniqueObjectManager.SceneObjects[Random.Range(0, UniqueObjectManager.SceneObjects.Length)].transform.localScale = Random.insideUnitSphere;
			yield return new WaitForSeconds(runEverySeconds);
		}
	}
}

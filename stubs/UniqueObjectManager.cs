// Small working replacement of Easy Save 2's UniqueObjectManager (from its examples), which the project's
// UniqueGameLogic drives: the prefabs it can create by name, the scene objects it knows, and the objects
// it created. As the plug-in's manager component does, a UniqueObjectManager in the scene hands its
// serialized lists to the static ones in Awake.
using System.Collections.Generic;
using UnityEngine;

public class UniqueObjectManager : MonoBehaviour
{
	// Set on the component as a scene sets serialized fields; copied into the statics in Awake.
	public GameObject[] prefabs = new GameObject[0];
	public GameObject[] sceneObjects = new GameObject[0];

	public static GameObject[] Prefabs = new GameObject[0];
	public static GameObject[] SceneObjects = new GameObject[0];
	public static List<GameObject> CreatedObjects = new List<GameObject>();

	void Awake()
	{
		Prefabs = prefabs;
		SceneObjects = sceneObjects;
		CreatedObjects = new List<GameObject>();
	}

	public static GameObject InstantiatePrefab(string name, Vector3 position, Quaternion rotation)
	{
		foreach (GameObject prefab in Prefabs)
		{
			if (prefab == null || prefab.name != name) continue;
			GameObject obj = (GameObject)Instantiate(prefab, position, rotation);
			CreatedObjects.Add(obj);
			return obj;
		}
		Debug.LogError("UniqueObjectManager: no prefab named " + name);
		return null;
	}

	public static void DestroyObject(GameObject obj)
	{
		CreatedObjects.Remove(obj);
		Destroy(obj);
	}
}

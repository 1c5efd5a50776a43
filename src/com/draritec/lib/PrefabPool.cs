/*
 * Loads prefabs from Resources by path and instantiates them. Each loaded prefab is cached under
 * its path, so Resources.Load runs once per path. Init runs only once, either when called or on
 * the first Create, and it builds a holder object that persists across scenes along with the
 * lookup tables.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.draritec.lib {
public static class PrefabPool {
	static GameObject poolHolder;
	static bool initialised = false;
	static Dictionary<string, GameObject> prefabs;
	static Dictionary<string, GameObject> unpooledPrefabs;
	static Dictionary<string, List<GameObject>> pools;
	static Dictionary<string, int> firstFree;
	
	public static void Init() {
		if(initialised) {
            return;
		}
		
		initialised = true;
		
		poolHolder = new GameObject("PrefabPool");
		
		GameObject.DontDestroyOnLoad(poolHolder);
        
		prefabs = new Dictionary<string, GameObject>();
		unpooledPrefabs = new Dictionary<string, GameObject>();
		pools = new Dictionary<string, List<GameObject>>();
		firstFree = new Dictionary<string, int>();
	}
	
	public static GameObject Create(string prefab, GameObject holder) {
		if(!initialised) {
			Init();
		}
		
		if(!unpooledPrefabs.ContainsKey(prefab)) {
			// A path that doesn't resolve to a GameObject caches null, and Instantiate of null
			// then throws on this and every later call for that path.
			unpooledPrefabs[prefab] = Resources.Load(prefab) as GameObject;
		}

		GameObject instance = GameObject.Instantiate(unpooledPrefabs[prefab]);
		return instance;
	}
}

}

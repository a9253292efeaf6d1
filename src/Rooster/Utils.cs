/*
 * Instantiates a Resources prefab, names the copy after the last path segment ("UI/Popup" gives
 * "Popup"), optionally keeps it across scene loads and sets its active state.
 */
using UnityEngine;

namespace Rooster {
	public class Utils {
		public static GameObject LoadPrefab(string path, bool setActive, bool dontDetroyOnLoad)
		{
			GameObject obj = GameObject.Instantiate((GameObject)Resources.Load(path)); 
			string[] p = path.Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
			obj.name = p[p.Length - 1];
			
			if (dontDetroyOnLoad)
			{
				GameObject.DontDestroyOnLoad(obj);
			}
			
			obj.SetActive(setActive);
			
			return obj;
		}
	}
}

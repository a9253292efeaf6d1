/*
 * Two lazy singleton bases that, on first access, find an instance in the scene or create a host
 * object for one. Singleton keeps the object it creates across scene loads and destroys one
 * duplicate in Awake. SingletonGame does neither, so its instance is found again or recreated
 * after a scene change.
 */
using UnityEngine;

namespace Rooster {
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	    
		private static T _instance;
		
		public static T Instance {
	        get {
	            if (_instance == null) {
				    
					_instance =  (T)FindObjectOfType(typeof(T));
					// When duplicates exist it returns the found instance without creating or
					// persisting anything.
					if (FindObjectsOfType(typeof(T)).Length > 1) {
						return _instance;
					}
					if (_instance == null) {
						GameObject singleton = new GameObject ();
						_instance = singleton.AddComponent<T> ();
						singleton.name = "(singleton) " + typeof(T).ToString ();
						DontDestroyOnLoad (singleton);
					}
				}
				return _instance;
			}
		}
		
		public virtual void Awake () {		
			T[] instances = FindObjectsOfType<T> ();
			if (instances.Length > 1) {
				Destroy (instances [1].gameObject);
			}
		}
	}
}

namespace Rooster {
	public class SingletonGame<T> : MonoBehaviour where T : MonoBehaviour {
		
		private static T _instance;
		
		public static T Instance {
	        get {
	            if (_instance == null) {

					_instance =  (T)FindObjectOfType(typeof(T));
					if (FindObjectsOfType(typeof(T)).Length > 1) {
						return _instance;
					}
					if (_instance == null) {
						GameObject singleton = new GameObject ();
						_instance = singleton.AddComponent<T> ();
						singleton.name = "(singleton) " + typeof(T).ToString ();
						
					}
				}
				return _instance;
			}
		}
	}
}

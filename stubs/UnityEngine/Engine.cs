// Stand-in for the Unity engine's services (UnityEngine), which cannot be had here: only the members that src/ calls,
// plus Resources.Add, by which the host puts its prefabs and blank art where Resources.Load finds them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the line in the editor.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) ? (int)v : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) ? (string)v : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteKey(string key) { prefs.Remove(key); }
	}

	public static class Application
	{
		public static string loadedLevelName, openedURL;

		// Unloads what is not kept by DontDestroyOnLoad; the host builds the level's scene.
		public static void LoadLevel(string name)
		{
			Engine.objects.Where(g => !g.keep && g.transform.parent == null).ToList().ForEach(g => g.Kill());
			loadedLevelName = name;
		}

		/// <summary>
		/// Only records the URL, unlike Unity, which opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { openedURL = url; }
	}

	public enum AndroidActivityIndicatorStyle { Large }

	// The device's activity indicator: there is no device here.
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// A prefab added here leaves the scene: it is an asset.
		public static void Add(string path, Object asset)
		{
			asset.name = path.Split('/').Last();
			if (asset is GameObject g) Leave(g.transform);
			assets[path] = asset;
		}

		static void Leave(Transform t)
		{
			Engine.objects.Remove(t.gameObject);
			t.children.ForEach(Leave);
		}

		public static Object Load(string path) { return assets.TryGetValue(path, out Object a) ? a : null; }
		public static Object Load(string path, Type systemTypeInstance) { return systemTypeInstance.IsInstanceOfType(Load(path)) ? Load(path) : null; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always gives a new shader by that name, unlike Unity, which returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	// A blank placeholder, or the bytes that WWW fetched.
	public class Texture2D : Object
	{
		public byte[] bytes;
	}

	public class AudioClip : Object { }

	public class AudioSource : MonoBehaviour
	{
		public AudioClip clip;
		public bool loop, isPlaying;
		public float volume = 1;

		/// <summary>
		/// Only sets the flag, so nothing is heard, and isPlaying stays true until Stop, unlike
		/// Unity, where it turns false once a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		// Plays on a new "One shot audio" object, as the engine does.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			AudioSource source = new GameObject("One shot audio").AddComponent<AudioSource>();
			source.transform.position = position;
			source.clip = clip;
			source.volume = volume;
			source.Play();
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// An HTTP GET; a coroutine that yields it resumes once it is done.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task request;
		readonly string url;
		byte[] data;
		public string error;

		public WWW(string url)
		{
			this.url = url;
			request = Get();
		}

		async Task Get()
		{
			try
			{
				HttpResponseMessage response = await client.GetAsync(url);
				data = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
		public Texture2D texture { get { return new Texture2D { name = url, bytes = error == null ? data : null }; } }
	}

	public class Renderer : Component { }

	// Keeps what is set: nothing here simulates the bodies.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity, force;
		public float gravityScale = 1, torque;
		public bool freezeRotation;

		public void AddForce(Vector2 add) { force = new Vector2(force.x + add.x, force.y + add.y); }
		public void AddForceAtPosition(Vector2 add, Vector2 position) { AddForce(add); }
		public void AddTorque(float add) { torque += add; }
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D
	{
		public Collider2D collider;

		public Collision2D(Collider2D collider) { this.collider = collider; }

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics2D
	{
		// The segment against the enabled box colliders of the masked layers.
		public static bool Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			// Unlike Unity, only box colliders count, each box is axis-aligned from position and
			// localScale with rotation ignored, and a bool comes back where Unity gives a
			// RaycastHit2D that converts to bool.
			return Engine.objects.Where(g => g.activeSelf && (layerMask & 1 << g.layer) != 0)
				.SelectMany(g => g.components.OfType<BoxCollider2D>()).Any(c => c.enabled && Crosses(start, end, c));
		}

		static bool Crosses(Vector2 a, Vector2 b, BoxCollider2D box)
		{
			Vector3 p = box.transform.position, s = box.transform.localScale;
			float[] from = { a.x, a.y }, delta = { b.x - a.x, b.y - a.y }, centre = { p.x, p.y };
			float[] half = { Math.Abs(box.size.x * s.x) / 2, Math.Abs(box.size.y * s.y) / 2 };
			float enter = 0, exit = 1;
			for (int i = 0; i < 2; i++)
			{
				float lo = centre[i] - half[i] - from[i], hi = centre[i] + half[i] - from[i];
				if (delta[i] == 0)
				{
					if (lo > 0 || hi < 0) return false;
					continue;
				}
				float t1 = lo / delta[i], t2 = hi / delta[i];
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			return enter <= exit;
		}
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class HideInInspector : Attribute { }
}

/*
 * GET appends the router path and the query from HTTPData.CreateData to serverUrl and runs a
 * coroutine. The coroutine waits on WWW and passes the callback the response text.
 */
using UnityEngine;
using System;
using System.Collections;

namespace Rooster {
	public class HTTPClientMain : Singleton<HTTPClientMain> {
		// Address of the Rooster ad server, set in the scene
		public string serverUrl;

		public void GET(string router, HTTPData data, Action<HTTPResponseCallback> callback)
		{
			StartCoroutine(Request(serverUrl + router + data.query, callback));
		}

		IEnumerator Request(string url, Action<HTTPResponseCallback> callback)
		{
			WWW www = new WWW(url);
			yield return www;
			// Any WWW error becomes string.Empty, the value RoosterAdManager's callbacks test
			// against.
			callback(new HTTPResponseCallback { json = (www.error == null) ? www.text : string.Empty });
		}
	}

	public class HTTPData {
		public string query = "?";

		public static HTTPData CreateData(string[] keys, string[] values)
		{
			HTTPData data = new HTTPData();
			for (int i = 0; i < keys.Length; i++)
			{
				// The query starts with "?", and "&" goes before every pair but the first. Values
				// are escaped, with null sent as empty, but keys are not: {"gameId"} and {"mario"}
				// give "?gameId=mario".
				data.query += ((i > 0) ? "&" : "") + keys[i] + "=" + Uri.EscapeDataString(values[i] ?? "");
			}
			return data;
		}
	}

	public class HTTPResponseCallback {
		public string json;
	}
}

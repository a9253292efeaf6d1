// Stand-in for the Rooster ad server, which cannot be had here: an HttpListener on loopback, at the port that
// its caller gives, answering RouterAds' routes from data.json beside it. Each log that it is sent is kept;
// any other path is a file beside it, 404 when there is none.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Rooster
{
	public class AdServer
	{
		public readonly string address;
		public readonly List<string> logs = new List<string>();
		readonly string folder = Path.Combine(System.AppContext.BaseDirectory, "AdServer");
		readonly HttpListener listener = new HttpListener();

		public AdServer(int port)
		{
			address = "http://127.0.0.1:" + port;
			listener.Prefixes.Add(address + "/");
			listener.Start();
			Task.Run(Serve);
		}

		async Task Serve()
		{
			while (true)
			{
				HttpListenerContext context = await listener.GetContextAsync();
				string path = context.Request.Url.AbsolutePath, gameId = context.Request.QueryString["gameId"];
				JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(folder, "data.json")).Replace("{server}", address));
				string json = null;
				if (path == RouterAds.GET_ALL_ADS || path == RouterAds.GET_MOREGAMES)
				{
					JsonNode[] games = data["games"].AsArray().Where(g => (string)g["_id"] != gameId).Select(g => g.DeepClone()).ToArray();
					json = new JsonObject { ["status"] = true, ["data"] = new JsonArray(games) }.ToJsonString();
				}
				else if (path == RouterAds.GET_AD_SERVER_CONFIG)
				{
					json = new JsonObject { ["status"] = true, ["data"] = data["config"].DeepClone() }.ToJsonString();
				}
				else if (path == RouterAds.AD_GAME_LOGS)
				{
					lock (logs) logs.Add(context.Request.Url.Query);
					json = "{\"status\":true}";
				}
				string file = Path.Combine(folder, Path.GetFileName(path));
				byte[] body = json != null ? Encoding.UTF8.GetBytes(json) : File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
				context.Response.StatusCode = json != null || File.Exists(file) ? 200 : 404;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}
	}
}

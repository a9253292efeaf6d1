using System.Text.Json;

namespace Rooster {
	public class JsonUtils {
		// The public fields of [Serializable] classes, as Unity's JsonUtility reads them
		public static T ParserDataFromJsonString<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
		}
	}
}

/*
 * Parses the service's ping reply; FromJson returns null for null, empty or whitespace input
 * instead of deserializing it.
 */
using System.Text.Json;

namespace DSABridge.Managed.Models
{
	public class PingResponse
	{
		public int id { get; set; } = 0;

		public static PingResponse FromJson(string json)
		{
			PingResponse response = null;
			if (!string.IsNullOrWhiteSpace(json))
			{
				response = JsonSerializer.Deserialize<PingResponse>(json, Config.JsonSerializerOptions);
			}

			return response;
		}
	}
}

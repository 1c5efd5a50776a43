// Stand-in for SimpleJSON's JSONNode: parsing hands on to System.Text.Json.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonNode node;

		JSONNode(JsonNode node) { this.node = node; }

		public static JSONNode Parse(string aJSON) { return new JSONNode(JsonNode.Parse(aJSON)); }

		/// <summary>
		/// Missing keys give null, not SimpleJSON's placeholder node, so chained lookups throw.
		/// </summary>
		public JSONNode this[string key] { get { return node is JsonObject o && o.TryGetPropertyValue(key, out JsonNode v) ? new JSONNode(v) : null; } }

		public JSONNode this[int index] { get { return node is JsonArray a && index >= 0 && index < a.Count ? new JSONNode(a[index]) : null; } }

		public int Count { get { return node is JsonObject o ? o.Count : node is JsonArray a ? a.Count : 0; } }

		public string Value { get { return node == null ? null : node.ToString(); } }
	}
}

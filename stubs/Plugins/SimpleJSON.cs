// Stand-in for the SimpleJSON plugin script: parse, read a member by key, read a value as text.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		private readonly JsonElement? mValue;

		private JSONNode(JsonElement? value)
		{
			mValue = value;
		}

		public static JSONNode Parse(string aJSON)
		{
			return new JSONNode(JsonSerializer.Deserialize<JsonElement>(aJSON));
		}

		// A missing key gives a node that reads as null.
		public JSONNode this[string aKey]
		{
			get
			{
				if (mValue is JsonElement obj && obj.ValueKind == JsonValueKind.Object && obj.TryGetProperty(aKey, out JsonElement member))
					return new JSONNode(member);
				return new JSONNode(null);
			}
		}

		// A string reads as its value; a number, a boolean, an object or an array as its JSON text.
		public static implicit operator string(JSONNode d)
		{
			if (d == null || !(d.mValue is JsonElement value) || value.ValueKind == JsonValueKind.Null)
				return null;
			return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
		}
	}
}

namespace LitJson
{
	/// <summary>
	/// Lookups on a JSON object that tolerate a missing key.
	/// </summary>
	public static class JsonDataExtensions
	{
		/// <summary>False when the data is no object, the key is missing or its value is JSON null.</summary>
		public static bool TryGetValue(this JsonData jsonData, string key, out JsonData value)
		{
			value = null;
			if (jsonData == null || !jsonData.IsObject || !jsonData.ContainsKey(key)) return false;
			value = jsonData[key];
			return value != null;
		}

		/// <summary>The value under the key, or null.</summary>
		public static JsonData GetValueOrDefault(this JsonData jsonData, string key)
		{
			JsonData value;
			jsonData.TryGetValue(key, out value);
			return value;
		}
	}
}

/*
 * A JSON node that is both an IList and an IOrderedDictionary, so one type can hold arrays and
 * objects. The Is* properties and GetJsonType report its kind, the Get and Set pairs read and
 * write scalar values, and ToJson returns or writes its JSON text.
 */
using System.Collections;
using System.Collections.Specialized;

namespace LitJson
{
	public interface IJsonWrapper : IList, IOrderedDictionary
	{
		bool IsArray { get; }

		bool IsBoolean { get; }

		bool IsDouble { get; }

		bool IsInt { get; }

		bool IsLong { get; }

		bool IsObject { get; }

		bool IsString { get; }

		bool GetBoolean();

		double GetDouble();

		int GetInt();

		JsonType GetJsonType();

		long GetLong();

		string GetString();

		void SetBoolean(bool val);

		void SetDouble(double val);

		void SetInt(int val);

		void SetJsonType(JsonType type);

		void SetLong(long val);

		void SetString(string val);
		
		string ToJson();

		void ToJson(JsonWriter writer);
	}
}

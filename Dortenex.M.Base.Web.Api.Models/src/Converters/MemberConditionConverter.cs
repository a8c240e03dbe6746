/*
 * Reads a JSON member condition and picks its concrete type from the JSON type of its value field;
 * writing is not supported.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Dortenex.M.Base.Web.Api.Models.Converters
{
	public class MemberConditionConverter : JsonConverter
	{
		public override bool CanRead => true;
		public override bool CanWrite => false;

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			var item = JObject.Load(reader);
			var valueToken = item["value"];
			// Example: {"value": true} gives a bool condition; {"value": 5}, a string or null
			// gives a string condition; an object or array gives a relation condition.
			if (valueToken.Type == JTokenType.Boolean)
			{
				var boolResult = new BoolMemberCondition();
				// Populate fills the new instance directly instead of resolving a converter for
				// its type again.
				serializer.Populate(item.CreateReader(), boolResult);
				return boolResult;
			}
			else if (valueToken is JValue)
			{
				var stringResult = new StringMemberCondition();
				serializer.Populate(item.CreateReader(), stringResult);
				return stringResult;
			}
			else
			{
				var relationResult = new RelationMemberCondition();
				serializer.Populate(item.CreateReader(), relationResult);
				return relationResult;
			}
		}

		public override bool CanConvert(Type objectType)
		{
			return typeof(MemberCondition).IsAssignableFrom(objectType);
		}
	}
}

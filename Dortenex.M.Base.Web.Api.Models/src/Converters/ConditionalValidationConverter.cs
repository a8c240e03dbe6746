/*
 * Reads a JSON object into one of three conditional validation resource types, chosen by which key
 * fields the object carries, and writes values back with the serializer's normal handling.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using dortenex.m.platform.services.common;
using System;

namespace Dortenex.M.Base.Web.Api.Models.Converters
{
	public class ConditionalValidationConverter : JsonConverter
	{
		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			serializer.Serialize(writer, value);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			// The object is loaded first so its keys can be checked, then read again through a
			// fresh reader to deserialize it.
			var jObject = JObject.Load(reader);

			using (var jsonReader = jObject.CreateReader())
			{
				if (jObject["relation_name"] == null && jObject["property_name"] == null)
				{
					return serializer.Deserialize<LogicalConditionalValidationResource>(jsonReader);
				}

				// When both keys are present, property_name wins; relation_name alone reaches the
				// last branch.
				if (jObject["property_name"] != null)
				{
					return serializer.Deserialize<PropertiesConditionalValidationResource>(jsonReader);
				}

				return serializer.Deserialize<ValuesConditionalValidationResource>(jsonReader);
			}
		}

		public override bool CanConvert(Type objectType)
		{
			throw new NotSupportedException("Always use this converter attribute explicitly on a property or class.");
		}
	}
}

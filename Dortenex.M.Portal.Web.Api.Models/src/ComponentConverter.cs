/*
 * Json.NET converter that decides, for each JSON object, which component class to build. On write
 * it hands the value straight back to the serializer.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class ComponentConverter : JsonConverter
	{
		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			serializer.Serialize(writer, value);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			var jsonObject = JObject.Load(reader);

			// The test is only whether the key is_visible exists, and even a JSON null value
			// counts: {"is_visible":false} becomes PageComponent, {"isVisible":true} becomes
			// PortalManagementPageComponentResource.
			var isPortalComponent = jsonObject["is_visible"] != null;

			using (var jsonReader = jsonObject.CreateReader())
			{
				return isPortalComponent
					? serializer.Deserialize<PageComponent>(jsonReader)
					: (object) serializer.Deserialize<PortalManagementPageComponentResource>(jsonReader);
			}
		}

		public override bool CanConvert(Type objectType)
		{
			// Throwing here keeps the converter out of converter lists, so it works only when
			// named in an attribute, as PortalColumnResource does.
			throw new NotSupportedException("Always use this converter attribute explicitly on a property or class.");
		}
	}
}

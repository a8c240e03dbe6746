/*
 * Wraps an EntityBase and reads or writes its "M.Setting.*" properties: a name, a label per
 * culture, a JSON value, and a read-only schema. Each access goes straight to the entity, so
 * nothing is cached in this class.
 */
using System.Globalization;
using Newtonsoft.Json.Linq;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Settings;

internal class SettingsHelper
{
	private readonly EntityBase _user;

	public string Name
	{
		get
		{
			return _user.GetPropertyValue<string>("M.Setting.Name");
		}
		set
		{
			_user.SetPropertyValue("M.Setting.Name", value);
		}
	}

	public SettingsHelper(EntityBase user)
	{
		_user = user;
	}

	public string GetLabel(CultureInfo culture)
	{
		return _user.GetPropertyValue<string>("M.Setting.Label", culture);
	}

	public void SetLabel(string label, CultureInfo culture)
	{
		_user.SetPropertyValue("M.Setting.Label", culture, label);
	}

	public JToken Value
	{
		get
		{
			return _user.GetPropertyValue<JToken>("M.Setting.Value");
		}
		set
		{
			_user.SetPropertyValue("M.Setting.Value", value);
		}
	}

	public JObject? Schema
	{
		get
		{
			// An unset schema gives null; otherwise the stored token is turned into a JObject with
			// JObject.FromObject.
			JToken propertyValue = _user.GetPropertyValue<JToken>("M.Setting.Schema");
			if (propertyValue == null)
			{
				return null;
			}
			return JObject.FromObject(propertyValue);
		}
	}
}

/*
 * Gives a settings entity its name, per-culture label, JSON value and schema. Each member forwards
 * to a SettingsHelper that the constructor creates over this entity, and the class caches nothing
 * itself.
 */
using System.Globalization;
using Newtonsoft.Json.Linq;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Settings;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Models.Settings;
using Dortenex.M.Sdk.WebClient;

namespace Dortenex.M.Sdk.WebClient.Models.Settings
{
    internal class Setting : Entity, ISetting
    {
        readonly SettingsHelper _helper;

    	public Setting(IExtendedMClient client, EntityConstructionArgs args) : base(client, args)
        {
            _helper = new SettingsHelper(this);
        }

    	// Properties

        public string Name
        {
            get { return _helper.Name; }
            set { _helper.Name = value; }
        }

        /// <summary>
        /// The culture is passed through unchanged, so how labels are looked up and stored is up to
        /// the helper.
        /// </summary>
        public string GetLabel(CultureInfo culture)
        {
            return _helper.GetLabel(culture);
        }

        public void SetLabel(string label, CultureInfo culture)
        {
            _helper.SetLabel(label, culture);
        }

        public JToken Value
        {
            get { return _helper.Value; }
            set { _helper.Value = value; }
        }

        /// <summary>
        /// Schema has only a getter, so callers can replace Value but cannot replace Schema through
        /// this class.
        /// </summary>
        public JObject Schema => _helper.Schema;
    }
}

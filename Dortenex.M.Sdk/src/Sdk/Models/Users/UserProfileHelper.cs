/*
 * Wraps an entity and exposes its "Username" property through the entity's get and set calls.
 */
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Models.Base;

namespace Dortenex.M.Sdk.Models.Users
{
    internal class UserProfileHelper
    {
        private readonly IMClient _client;
        private readonly EntityBase _user;

        public string Username
        {
            get { return _user.GetPropertyValue<string>("Username"); }
            set { _user.SetPropertyValue("Username", value); }
        }

        
        /// <summary>
        /// Both arguments are stored as given, with no null checks.
        /// </summary>
        public UserProfileHelper(IMClient client, EntityBase user)
        {
            _client = client;
            _user = user;
        }
    }
}

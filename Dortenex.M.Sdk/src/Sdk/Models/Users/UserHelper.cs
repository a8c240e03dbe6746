using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Users;
using Dortenex.M.Sdk.Models.Base;

namespace Dortenex.M.Sdk.Models.Users
{
    /// <summary>
    /// Gives typed access to user members stored on the wrapped entity.
    /// </summary>
    internal class UserHelper
    {
        private readonly IMClient _client;
        private readonly EntityBase _user;

        public string Username
        {
            get { return _user.GetPropertyValue<string>("Username"); }
            set { _user.SetPropertyValue("Username", value); }
        }


        public UserHelper(IMClient client, EntityBase user)
        {
            _client = client;
            _user = user;
        }

        /// <summary>
        /// Gets the <see cref="IUserGroupConfiguration"/> of this user.
        /// </summary>
        /// <typeparam name="T">The <see cref="IUserGroupConfiguration"/> type to convert to.</typeparam>
        /// <returns>The current configuration according to the type.</returns>
        public IUserGroupConfiguration GetUserGroupConfiguration<T>() where T : IUserGroupConfiguration
        {
            // The configuration is stored as a JSON string property. A missing value gives null.
            var json = _user.GetPropertyValue<string>("UserGroupConfiguration");
            if (json == null) return null;

            // Deserializes into the concrete type T that the caller chooses.
            return (T)JsonConvert.DeserializeObject(json, typeof(T));
        }

        /// <summary>
        /// Sets the <see cref="IUserGroupConfiguration"/> of this user.
        /// </summary>
        /// <param name="value">The configuration.</param>
        public void SetUserGroupConfiguration(IUserGroupConfiguration value)
        {
            JToken serializedValue = null;
            if (value != null)
            {
                // The JSON text is stored as a string token, not as a parsed object.
                serializedValue = (JToken) JsonConvert.SerializeObject(value);
            }

            // A null configuration stores null and clears the property.
            _user.SetPropertyValue("UserGroupConfiguration", serializedValue);
        }

        /// <summary>
        /// Gets the current user group ids for this user.
        /// </summary>
        /// <returns>The user group ids of this user.</returns>
        public async Task<IList<long>> GetUserGroupIdsAsync()
        {
            // A missing relation gives null rather than an empty list.
            var relation = await _user.GetRelationAsync<IChildToManyParentsRelation>("UserGroupToUser", MemberLoadOption.LazyLoading).ConfigureAwait(false);
            return relation?.Parents;
        }

        /// <summary>
        /// Gets the user's profile.
        /// </summary>
        /// <returns>The user's profile of this user.</returns>
        public async Task<IUserProfile> GetUserProfileAsync(IEntityLoadConfiguration loadConfiguration = null)
        {
            // Only the child id comes from the relation; the profile is then fetched with the
            // given load configuration.
            var relation = await _user.GetRelationAsync<IParentToOneChildRelation>("UserToUserProfile", MemberLoadOption.LazyLoading).ConfigureAwait(false);
            var id = relation?.Child;
            if (id == null) return null;

            // The cast throws if the fetched entity is not an IUserProfile.
            return (IUserProfile)await _client.Entities.GetAsync(id.Value, loadConfiguration).ConfigureAwait(false);
        }
    }
}

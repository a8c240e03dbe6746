/*
 * Models a user profile entity whose Username is read and written through a UserProfileHelper,
 * which the constructor builds from the client and this entity.
 */
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Users;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Models.Users;
using Dortenex.M.Sdk.WebClient;

namespace Dortenex.M.Sdk.WebClient.Models.Users
{
    internal class UserProfile : Entity, IUserProfile
    {
        readonly UserProfileHelper _helper;

        public UserProfile(IExtendedMClient client, EntityConstructionArgs args) : base(client, args)
        {
            // Username has no storage of its own, so every get and set goes through this helper.
            _helper = new UserProfileHelper(client, this);
        }

        // Properties

        public string Username
        {
            get { return _helper.Username; }
            set { _helper.Username = value; }
        }
    }
}

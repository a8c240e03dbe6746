/*
 * Binds a policy to a user group: GetRelatedId returns UserGroupId, which is null until assigned.
 */
using Dortenex.M.Sdk.Contracts.Policies;

namespace Dortenex.M.Sdk.Models.Policies
{
    public class UserGroupPolicy : Policy, IUserGroupPolicy
    {
        public long? UserGroupId { get; set; }

        /// <summary>
        ///     Get the RelatedId
        /// </summary>
        public override long? GetRelatedId()
        {
            return UserGroupId;
        }
    }
}

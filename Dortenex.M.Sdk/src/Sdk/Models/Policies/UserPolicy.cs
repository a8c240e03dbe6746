/*
 * Binds a policy to a user: GetRelatedId returns UserId, which is null until assigned.
 */
using Dortenex.M.Sdk.Contracts.Policies;

namespace Dortenex.M.Sdk.Models.Policies
{
    public class UserPolicy : Policy, IUserPolicy
    {
        public long? UserId { get; set; }

        /// <summary>
        ///     Get the RelatedId
        /// </summary>
        public override long? GetRelatedId()
        {
            return UserId;
        }
    }
}

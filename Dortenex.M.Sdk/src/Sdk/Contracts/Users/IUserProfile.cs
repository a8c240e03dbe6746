/*
 * User profile contract that joins the entity, resource and dirty-tracking interfaces and adds a
 * settable username.
 */
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.DirtyTracking;

namespace Dortenex.M.Sdk.Contracts.Users
{
    internal interface IUserProfile : IEntity, IResource, IDirtyTracking
    {
        string Username { get; set; }
    }
}

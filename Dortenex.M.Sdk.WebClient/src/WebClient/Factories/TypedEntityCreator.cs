/*
 * Supplies the three constructors that TypedEntityCreatorBase chooses between for given
 * construction args, building an Asset, a MailTemplate or a plain Entity, each carrying the client
 * passed in here.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Models.Factories;
using Dortenex.M.Sdk.WebClient.Models;
using Dortenex.M.Sdk.WebClient.Models.Content;
using Dortenex.M.Sdk.WebClient.Models.TypedEntities;

namespace Dortenex.M.Sdk.WebClient.Factories
{
    /// <summary>
    /// TypedEntityFactory.CreateEntity builds a new instance of this class on every call.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Obsolete("Use MClient.TypedEntityFactory instead.")]
    internal class TypedEntityCreator : TypedEntityCreatorBase<Entity>
    {
        private readonly IExtendedMClient _client;

        public TypedEntityCreator(IExtendedMClient client)
        {
            _client = client;
        }

        #region Overrides of TypedEntityCreatorBase<Entity>

        protected override Entity CreateAsset(EntityConstructionArgs args)
        {
            return new Asset(_client, args);
        }

        protected override Entity CreateEntity(EntityConstructionArgs args)
        {
            return new Entity(_client, args);
        }

        protected override Entity CreateMailTemplate(EntityConstructionArgs args)
        {
            return new MailTemplate(_client, args);
        }

        #endregion
    }
}

/*
 * Plain policy rule whose identifier can only be changed through SetIdentifier, which accepts
 * null. The name, condition and permission lists start empty but can be replaced, even with null.
 */
using System;
using System.Collections.Generic;
using Dortenex.M.Sdk.Contracts.Policies;

namespace Dortenex.M.Sdk.Models.Policies
{
    public class Rule : IRule
    {
        public Guid? Identifier { get; private set; }
        
        public void SetIdentifier(Guid? guid)
        {
            Identifier = guid;
        }
        
        public bool CreatedByLoggedOnUser { get; set; }
        
        public RuleType Type { get; set; }
        
        public IList<string> DefinitionNames { get; set; } = new List<string>();
        
        public IList<ICondition> Conditions { get; set; } = new List<ICondition>();
        
        public IList<string> Permissions { get; set; } = new List<string>();

        public bool IsSystemOwned { get; set; }
    }
}

/*
 * Converts policy rules between resource objects (Rule) and SDK model objects (IRule), with a list
 * overload and a single-rule overload for each direction. Each list overload calls its single-rule
 * overload once per rule, awaiting each call in turn, and keeps the input order. Single-rule
 * mapping hands conditions to ConditionMapper, the rule type to RuleTypeMapper, and definition
 * links or names to the client's LinkHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.Contracts.Policies;
using Dortenex.M.Sdk.Resources.Base;
using Rule = Dortenex.M.Sdk.Resources.Base.Rule;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal static class RulesMapper
    {
        internal static async Task<IList<IRule>> MapAsync(IExtendedMClient client, IEnumerable<Rule> rules)
        {
            // A null list yields an empty array, not null; a null element inside the list maps to
            // null and is still added.
            if (rules == null)
            {
                return Array.Empty<IRule>();
            }

            var mapped = new List<IRule>(rules.Count());
            foreach (var rule in rules)
            {
                var target = await MapAsync(client, rule).ConfigureAwait(false);
                mapped.Add(target);
            }

            return mapped;
        }

        internal static async Task<IRule> MapAsync(IExtendedMClient client, Rule rule)
        {
            if (rule == null)
            {
                return null;
            }

            var conditions = await ConditionMapper.MapAsync(client, rule.Conditions).ConfigureAwait(false);
            // The Guid string constructor throws when Identifier is null or not in a GUID format,
            // so a resource rule needs a well-formed identifier.
            var guid = new Guid(rule.Identifier);
            var type = RuleTypeMapper.Map(rule.Type);
            var names = await client.LinkHelper.NamesFromDefinitionsAsync(rule.Definitions).ConfigureAwait(false);

            var iRule = new Sdk.Models.Policies.Rule
            {
                Conditions = conditions,
                CreatedByLoggedOnUser = rule.CreatedByLoggedOnUser,
                DefinitionNames = names,
                IsSystemOwned = rule.IsSystemOwned,
                Permissions = rule.Permissions,
                Type = type
            };

            iRule.SetIdentifier(guid);

            return iRule;
        }

        internal static async Task<IList<Rule>> MapAsync(IExtendedMClient client, IEnumerable<IRule> rules)
        {
            // Same null handling as the resource-to-model list overload: a null list gives an
            // empty array.
            if (rules == null)
            {
                return Array.Empty<Rule>();
            }

            var mapped = new List<Rule>(rules.Count());
            foreach (var rule in rules)
            {
                var target = await MapAsync(client, rule).ConfigureAwait(false);
                mapped.Add(target);
            }

            return mapped;
        }

        internal static async Task<Rule> MapAsync(IExtendedMClient client, IRule rule)
        {
            if (rule == null)
            {
                return null;
            }

            var conditions = await ConditionMapper.MapAsync(client, rule.Conditions).ConfigureAwait(false);
            // A missing identifier stays null; "D" writes the 32 hex digits grouped with hyphens.
            var identifier = rule.Identifier?.ToString("D");
            // Permissions are copied into a new list, and null stays null.
            var permissions = rule.Permissions?.ToList();
            var type = RuleTypeMapper.Map(rule.Type);

            // Every definition-link lookup is started before any is awaited, so the lookups can
            // run at the same time; Task.WhenAll returns the links in the order of
            // DefinitionNames.
            var tasks = new List<Task<Link>>();
            foreach (var id in rule.DefinitionNames)
            {
                var task = client.LinkHelper.DefinitionToLinkAsync(id, null);
                tasks.Add(task);
            }

            // If any lookup fails, this await rethrows and no resource is built.
            var definitions = await Task.WhenAll(tasks).ConfigureAwait(false);

            var resource = new Rule
            {
                Conditions = conditions.ToList(),
                CreatedByLoggedOnUser = rule.CreatedByLoggedOnUser,
                Definitions = definitions.ToList(),
                Identifier = identifier,
                IsSystemOwned = rule.IsSystemOwned,
                Permissions = permissions,
                Type = type
            };

            return resource;
        }
    }
}

// Stands in for the content hub server's data: the in-memory store behind the REST API of Rest.cs,
// seeded from the "rest" part of data.json (entity definitions, entities with their relations, data
// sources, policies, passwords, OAuth clients, action scripts). Entities are generic: any definition
// of the store, properties and relations as its members say; queries run the serialized Query filter
// tree of Dortenex.M.Base.Querying over the entities.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dortenex.M.Base.Querying;
using Dortenex.M.Base.Querying.Filters;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Newtonsoft.Json.Linq;

namespace ContentHub
{
    public class Entity
    {
        public long Id;
        public string Identifier;
        public string Definition;
        public JObject Properties = new JObject();
        public DateTime CreatedOn, ModifiedOn;
        public long? CreatedBy, ModifiedBy;
        public long Version = 1;
        public bool IsSystemOwned;
    }

    public class Store
    {
        public readonly List<JObject> Definitions;
        public readonly Dictionary<long, Entity> Entities = new();
        /// <summary>Relation instances: relation name, parent id, child id.</summary>
        public readonly List<(string Name, long Parent, long Child)> Edges = new();
        public readonly List<JObject> DataSources;
        public readonly Dictionary<long, JObject> Policies = new();
        public readonly Dictionary<long, string> Passwords = new();
        public readonly JObject Clients, Scripts;
        public readonly List<JObject> Notifications = new();
        public readonly Dictionary<long, JObject> Jobs = new(), Orders = new();
        public readonly Dictionary<string, JObject> Uploads = new();
        public readonly Dictionary<string, (List<long> Ids, int Position, int Take, DateTime Expires)> Scrolls = new();
        public readonly Dictionary<string, (long User, DateTime Expires)> AccessTokens = new();
        public readonly Dictionary<string, long> RefreshTokens = new();
        private long _nextId;

        public Store(JObject rest)
        {
            Definitions = rest["definitions"].Children<JObject>().ToList();
            DataSources = rest["datasources"].Children<JObject>().ToList();
            Clients = (JObject)rest["clients"];
            Scripts = (JObject)rest["actionScripts"];
            foreach (var e in rest["entities"].Children<JObject>())
                Entities[(long)e["id"]] = new Entity
                {
                    Id = (long)e["id"], Identifier = (string)e["identifier"], Definition = (string)e["definition"],
                    Properties = (JObject)e["properties"] ?? new JObject(), CreatedOn = DateTime.UtcNow, ModifiedOn = DateTime.UtcNow,
                    IsSystemOwned = (bool?)e["is_system_owned"] ?? false
                };
            foreach (var r in rest["relations"].Children<JArray>()) Edges.Add(((string)r[0], (long)r[1], (long)r[2]));
            foreach (var p in ((JObject)rest["policies"]).Properties()) Policies[long.Parse(p.Name)] = (JObject)p.Value;
            foreach (var p in ((JObject)rest["passwords"]).Properties()) Passwords[UserId(p.Name).Value] = (string)p.Value;
            _nextId = Entities.Keys.Concat(Definitions.Select(d => (long)d["id"])).Max() + 1;
        }

        public long NextId() => _nextId++;

        public JObject Definition(string name) => Definitions.FirstOrDefault(d => (string)d["name"] == name);

        public static IEnumerable<JObject> Members(JObject definition) =>
            definition["member_groups"].Children().SelectMany(g => g["members"].Children<JObject>());

        public static JObject Member(JObject definition, string name) => Members(definition).FirstOrDefault(m => (string)m["name"] == name);

        /// <summary>Data sources of members are stored by name; the REST part turns them into links.</summary>
        public static bool HasDataSource(JObject member) => member["datasource"]?.Type == JTokenType.String;

        public long? UserId(string username) =>
            Entities.Values.FirstOrDefault(e => e.Definition == "User" && (string)e.Properties["Username"] == username)?.Id;

        public string Username(long id) => Entities.TryGetValue(id, out var e) ? (string)e.Properties["Username"] : null;

        /// <summary>The cultures of the Localization category's Cultures setting; the first is the default.</summary>
        public List<string> Cultures() =>
            Entities.Values.Where(e => e.Definition == "M.Setting" && (string)e.Properties["M.Setting.Name"] == "Cultures")
                .SelectMany(e => e.Properties["M.Setting.Value"].Values<string>()).ToList();

        public void Delete(long id)
        {
            Entities.Remove(id);
            Edges.RemoveAll(x => x.Parent == id || x.Child == id);
            Policies.Remove(id);
        }

        #region Loading

        public List<string> LoadedCultures(ICultureLoadOption option) => option?.LoadOption switch
        {
            LoadOption.All => Cultures(),
            LoadOption.Default => Cultures().Take(1).ToList(),
            LoadOption.Custom => option.Cultures.Select(c => c.Name).ToList(),
            _ => new List<string>()
        };

        public static IEnumerable<JObject> LoadedProperties(JObject definition, IPropertyLoadOption option) =>
            Members(definition).Where(m => (string)m["type"] != "Relation" && (option?.LoadOption == LoadOption.All ||
                option?.LoadOption == LoadOption.Custom && option.Properties.Contains((string)m["name"])));

        public static IEnumerable<JObject> LoadedRelations(JObject definition, IRelationLoadOption option) =>
            Members(definition).Where(m => (string)m["type"] == "Relation" && (option?.LoadOption == LoadOption.All ||
                option?.LoadOption == LoadOption.Custom && option.Relations.Any(r => r.Name == (string)m["name"] &&
                    (r.Role == null || r.Role.ToString() == (string)m["role"]))));

        private static readonly Dictionary<string, string> SchemaTypes = new()
        {
            ["Integer"] = "Int32", ["Long"] = "Int64", ["Json"] = "JToken"
        };

        public static JObject MinimalSchema(JObject definition, IQueryLoadConfiguration load) => new JObject
        {
            ["definition_name"] = definition["name"],
            ["properties"] = new JArray(LoadedProperties(definition, load.PropertyLoadOption).Select(m => new JObject
            {
                ["name"] = m["name"], ["type"] = SchemaTypes.GetValueOrDefault((string)m["type"], (string)m["type"]),
                ["multilingual"] = (bool?)m["is_multilanguage"] ?? false, ["multivalue"] = (bool?)m["is_multivalue"] ?? false,
                ["datasource"] = HasDataSource(m)
            })),
            ["relations"] = new JArray(LoadedRelations(definition, load.RelationLoadOption).Select(m => new JObject
            {
                ["name"] = m["name"], ["cardinality"] = m["cardinality"], ["role"] = m["role"]
            }))
        };

        /// <summary>Ids on the other side of a relation: children for the parent role, parents for the child role.</summary>
        public IEnumerable<long> Related(long id, string relation, string role) => role == "Parent"
            ? Edges.Where(x => x.Name == relation && x.Parent == id).Select(x => x.Child)
            : Edges.Where(x => x.Name == relation && x.Child == id).Select(x => x.Parent);

        #endregion

        #region Querying

        public List<Entity> Run(Query query)
        {
            IEnumerable<Entity> found = Entities.Values.Where(e => Match(query.Filter, e)).OrderBy(e => e.Id);
            foreach (var sorting in (query.Sorting ?? Enumerable.Empty<Sorting>()).Reverse())
                found = sorting.Order == QuerySortOrder.Asc
                    ? found.OrderBy(e => SortKey(e, sorting), Comparer<object>.Create(Compare))
                    : found.OrderByDescending(e => SortKey(e, sorting), Comparer<object>.Create(Compare));
            return found.ToList();
        }

        private object SortKey(Entity e, Sorting sorting) => sorting.FieldType == SortFieldType.Property
            ? Scalars(e.Properties[sorting.Field], sorting.Culture).Select(v => (v as JValue)?.Value).FirstOrDefault()
            : sorting.Field switch
            {
                "created_on" => e.CreatedOn, "modified_on" => e.ModifiedOn, "created_by" => e.CreatedBy, "modified_by" => e.ModifiedBy,
                "definition_name" => e.Definition, "definition_id" => (long?)Definition(e.Definition)?["id"],
                "created_by_name" => Username(e.CreatedBy ?? 0), "modified_by_name" => Username(e.ModifiedBy ?? 0), _ => e.Id
            };

        public bool Match(QueryFilter filter, Entity e) => filter switch
        {
            null => true,
            CompositeQueryFilter c => c.CombineMethod == CompositeFilterOperator.And ? c.Children.All(f => Match(f, e)) : c.Children.Any(f => Match(f, e)),
            NotQueryFilter n => !Match(n.Child, e),
            IdQueryFilter f => Test(f.Operator, new object[] { e.Id }, f.Value, f.Values, v => Convert.ToInt64(v)),
            IdentifierQueryFilter f => Test(f.Operator, new object[] { e.Identifier }, f.Value, f.Values, v => v?.ToString()),
            DefinitionQueryFilter f => f.Name != null || f.Names != null
                ? Test(f.Operator, new object[] { e.Definition }, f.Name, f.Names, v => v?.ToString())
                : Test(f.Operator, new object[] { Definition(e.Definition)["id"] }, f.Id, f.Ids, v => Convert.ToInt64(v)),
            PropertyQueryFilter f => Test(f.Operator, Scalars(e.Properties[f.Property], f.Culture?.Name), f.Value, f.Values, v => Typed(v, f.DataType)),
            RelationQueryFilter f => Edges.Any(x => x.Name == f.Relation && x.Child == e.Id &&
                (f.ParentId == null && f.ParentIds == null || x.Parent == f.ParentId || f.ParentIds?.Contains(x.Parent) == true)),
            CreatedByQueryFilter f => UserTest(f, e.CreatedBy),
            ModifiedByQueryFilter f => UserTest(f, e.ModifiedBy),
            CreatedOnQueryFilter f => Test(f.Operator, new object[] { e.CreatedOn }, f.Value, null, v => Typed(v, FilterDataType.DateTime)),
            ModifiedOnQueryFilter f => Test(f.Operator, new object[] { e.ModifiedOn }, f.Value, null, v => Typed(v, FilterDataType.DateTime)),
            _ => throw new NotSupportedException($"Filter of type '{filter.Type}' is not supported by the stand-in.")
        };

        private bool UserTest(UserQueryFilter f, long? user) => f.Username != null || f.Usernames != null
            ? Test(f.Operator, new object[] { Username(user ?? 0) }, f.Username, f.Usernames, v => v?.ToString())
            : Test(f.Operator, new object[] { user }, f.Id, f.Ids, v => v == null ? null : Convert.ToInt64(v));

        /// <summary>Single values of a property: the culture's value (any culture when none is named), each
        /// value of a multi-value property, the identifier of a data source value.</summary>
        private static IEnumerable<JToken> Scalars(JToken value, string culture)
        {
            if (value is JObject o && o["identifier"] != null) return new[] { o["identifier"] };
            if (value is JObject cultures)
                return (string.IsNullOrEmpty(culture) ? cultures.PropertyValues().ToArray() : new[] { cultures[culture] })
                    .Where(v => v != null).SelectMany(v => Scalars(v, culture));
            if (value is JArray array) return array.SelectMany(v => Scalars(v, culture));
            return value == null || value.Type == JTokenType.Null ? Array.Empty<JToken>() : new[] { value };
        }

        private static object Typed(object value, FilterDataType type)
        {
            if (value is JValue j) value = j.Value;
            if (value == null) return null;
            return type switch
            {
                FilterDataType.Int or FilterDataType.Long => Convert.ToInt64(value, CultureInfo.InvariantCulture),
                FilterDataType.Decimal or FilterDataType.Float => Convert.ToDecimal(value, CultureInfo.InvariantCulture),
                FilterDataType.Bool => Convert.ToBoolean(value, CultureInfo.InvariantCulture),
                FilterDataType.DateTime or FilterDataType.DateTimeOffset => value is DateTime d ? new DateTimeOffset(DateTime.SpecifyKind(d, DateTimeKind.Utc))
                    : value as DateTimeOffset? ?? DateTimeOffset.Parse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal),
                _ => value.ToString()
            };
        }

        private static bool Test(ComparisonOperator op, IEnumerable<object> actual, object value, IEnumerable values, Func<object, object> typed)
        {
            var wanted = values?.Cast<object>().Select(typed).ToList() ?? new List<object> { typed(value) };
            bool Hit(object a, object w) => op switch
            {
                ComparisonOperator.Equals or ComparisonOperator.NotEquals => Equals(a, w),
                ComparisonOperator.Gt => Compare(a, w) > 0,
                ComparisonOperator.Gte => Compare(a, w) >= 0,
                ComparisonOperator.Lt => Compare(a, w) < 0,
                ComparisonOperator.Lte => Compare(a, w) <= 0,
                ComparisonOperator.Contains => a?.ToString().Contains(w?.ToString() ?? "", StringComparison.OrdinalIgnoreCase) == true,
                ComparisonOperator.StartsWith => a?.ToString().StartsWith(w?.ToString() ?? "", StringComparison.OrdinalIgnoreCase) == true,
                _ => a?.ToString().EndsWith(w?.ToString() ?? "", StringComparison.OrdinalIgnoreCase) == true
            };
            var any = actual.Select(a => typed(a)).Any(a => wanted.Any(w => Hit(a, w)));
            return op == ComparisonOperator.NotEquals ? !any : any;
        }

        private static int Compare(object a, object b) =>
            a == null ? (b == null ? 0 : -1) : b == null ? 1 : a is string s ? string.Compare(s, b.ToString(), StringComparison.OrdinalIgnoreCase)
                : Comparer<object>.Default.Compare(a, Convert.ChangeType(b, a.GetType(), CultureInfo.InvariantCulture));

        #endregion
    }
}

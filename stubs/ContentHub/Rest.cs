// Stands in for the content hub server's REST API as the web client (Dortenex.M.Sdk.WebClient) calls it: the OAuth token
// endpoint (password and refresh-token grants, access tokens living OAuth:TokenSeconds, default 3600),
// GET /api with the server version (ContentHub:Version, default 4.2.0.0) and the route templates the
// client resolves by name, and under them entity definitions, entities (create, update, delete, query,
// scroll, life cycle, permissions), data sources, policies, users, commands, action scripts (Scriban
// templates whose variables are the arguments and user; a missing one fails the script), package
// export, fetch jobs, uploads and notifications. Every answer is computed from the Store and the
// request; failures carry the bodies the client's HandleErrors reads ({"Message": ...} for 404,
// {field: message} for 400). GET /api/notifications shows the sent ones.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Dortenex.M.Base.Querying;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Scriban;
using Scriban.Runtime;

namespace ContentHub
{
    public class RestApi
    {
        private static readonly (string Name, string Path)[] Routes =
        {
            ("entities", "/api/entities"), ("entity_by_id", "/api/entities/{id}{?culture}"),
            ("entity_by_identifier", "/api/entities/identifier/{identifier}"),
            ("entities_by_query", "/api/entities/query"), ("entities_by_scroll", "/api/entities/scroll"),
            ("permissions_for_entity", "/api/entities/{id}/permissions"), ("explain_permissions", "/api/entities/{id}/permissions/{userId}"),
            ("entitydefinitions", "/api/entitydefinitions{?skip,take,includeConditionalMembers,definitionsToLoadByName,definitionsToLoadById}"),
            ("entitydefinition_by_name", "/api/entitydefinitions/{name}{?includeConditionalMembers}"),
            ("entitydefinition_by_name_v2", "/api/entitydefinitions/{name}/v2{?includeConditionalMembers}"),
            ("entitydefinition_by_id", "/api/entitydefinitions/id/{id}{?includeConditionalMembers}"),
            ("datasources", "/api/datasources"), ("datasource_by_name", "/api/datasources/{name}"),
            ("policy_by_id", "/api/policies/{id}"), ("commands", "/api/commands/{folder}/{command}"),
            ("execute_script", "/api/scripts/{identifier}/execute"),
            ("set_user_password", "/api/users/{userId}/setpassword"), ("reset_password", "/api/users/{userId}/resetpassword"),
            ("send_confirmation_email", "/api/users/{userId}/sendconfirmationemail"), ("send_notification", "/api/notifications/{type}"),
            ("package", "/api/package"), ("download_orders_by_id", "/api/downloadorders/{id}"),
            ("fetchjobs", "/api/dam/fetchjobs"), ("fetchjobs_by_id", "/api/dam/fetchjobs/{id}"),
            ("upload", "/api/v2.0/upload"), ("upload_finalize", "/api/v2.0/upload/finalize")
        };

        private static readonly JsonSerializer Json = JsonSerializer.Create(RestJsonSerializerSettings.Default);
        private readonly Store S;

        private RestApi(Store store) => S = store;

        public static Store Map(WebApplication app, JObject data)
        {
            var rest = new RestApi(new Store((JObject)data["rest"]));
            rest.MapRoutes(app);
            return rest.S;
        }

        #region Helpers

        private static string Base(HttpContext c) => $"{c.Request.Scheme}://{c.Request.Host}";
        private static JObject Link(HttpContext c, string path) => new JObject { ["href"] = Base(c) + path };
        private static string EntityPath(long id) => $"/api/entities/{id}";
        private static string DefinitionPath(string name) => "/api/entitydefinitions/" + Uri.EscapeDataString(name);
        private static long IdOf(JToken link) => long.Parse(new Uri((string)link["href"]).Segments.Last());
        private static string NameOf(JToken link) => Uri.UnescapeDataString(new Uri((string)link["href"]).Segments.Last());
        private static long User(HttpContext c) => (long)c.Items["user"];

        private static IResult Send(JToken body, int status = 200) =>
            Results.Content(body?.ToString(Formatting.None) ?? "", "application/json", Encoding.UTF8, status);
        private static IResult NotFound(string message) => Send(new JObject { ["Message"] = message }, 404);
        private static IResult Invalid(string field, string message) => Send(new JObject { [field] = message }, 400);
        private static IResult Created(HttpContext c, string path, JToken body = null)
        {
            c.Response.Headers.Location = Base(c) + path;
            return Send(body, 201);
        }

        private static async Task<JToken> Body(HttpContext c)
        {
            using var reader = new StreamReader(c.Request.Body);
            var text = await reader.ReadToEndAsync();
            return string.IsNullOrWhiteSpace(text) ? null : JsonConvert.DeserializeObject<JToken>(text, RestJsonSerializerSettings.Default);
        }

        private static JObject Audit(HttpContext c, JObject resource)
        {
            foreach (var key in new[] { "created_by", "modified_by" })
                if (resource[key]?.Type == JTokenType.Integer) resource[key] = Link(c, EntityPath((long)resource[key]));
            return resource;
        }

        /// <summary>
        /// A notification is only recorded in the store, and no mail or other message goes out. The
        /// real service delivers it over the named channels.
        /// </summary>
        private void Notify(string type, JArray channels, JArray recipients, JToken parameters) => S.Notifications.Add(new JObject
        {
            ["type"] = type, ["channels"] = channels, ["recipients"] = recipients, ["parameters"] = parameters, ["sent_on"] = DateTime.UtcNow
        });

        #endregion

        #region Entities

        private JObject Render(HttpContext c, Entity e, IQueryLoadConfiguration load)
        {
            var definition = S.Definition(e.Definition);
            var cultures = S.LoadedCultures(load.CultureLoadOption);
            var properties = new JObject();
            foreach (var m in Store.LoadedProperties(definition, load.PropertyLoadOption))
            {
                var value = e.Properties[(string)m["name"]];
                properties[(string)m["name"]] = (bool?)m["is_multilanguage"] == true
                    ? new JObject(cultures.Select(culture => new JProperty(culture, (value as JObject)?[culture])))
                    : value ?? JValue.CreateNull();
            }

            var relations = new JObject();
            foreach (var m in Store.LoadedRelations(definition, load.RelationLoadOption))
            {
                var role = (string)m["role"];
                var many = role == "Parent" ? (string)m["cardinality"] != "OneToOne" : (string)m["cardinality"] == "ManyToMany";
                var links = S.Related(e.Id, (string)m["name"], role).Select(id => Link(c, EntityPath(id))).ToList();
                relations[(string)m["name"]] = new JObject
                {
                    [(role == "Parent" ? "child" : "parent") + (many ? role == "Parent" ? "ren" : "s" : "")] = many ? new JArray(links) : links.FirstOrDefault()
                };
            }

            return new JObject
            {
                ["id"] = e.Id, ["identifier"] = e.Identifier, ["cultures"] = new JArray(cultures), ["properties"] = properties, ["relations"] = relations,
                ["created_by"] = e.CreatedBy == null ? null : Link(c, EntityPath(e.CreatedBy.Value)), ["created_on"] = e.CreatedOn,
                ["modified_by"] = e.ModifiedBy == null ? null : Link(c, EntityPath(e.ModifiedBy.Value)), ["modified_on"] = e.ModifiedOn,
                ["entitydefinition"] = Link(c, DefinitionPath(e.Definition)), ["self"] = Link(c, EntityPath(e.Id)),
                ["version"] = e.Version, ["is_system_owned"] = e.IsSystemOwned
            };
        }

        private JObject Page(HttpContext c, List<Entity> items, int total, IQueryLoadConfiguration load, string scrollId)
        {
            load ??= QueryLoadConfiguration.Ids;
            var page = new JObject
            {
                ["items"] = new JArray(items.Select(e => load.LoadEntities
                    ? new JObject { ["link"] = Link(c, EntityPath(e.Id)), ["entity"] = Render(c, e, load) }
                    : new JObject { ["link"] = Link(c, EntityPath(e.Id)) })),
                ["total_items"] = total
            };
            if (load.LoadEntities)
                page["minimal_schema_list"] = new JArray(items.Select(e => e.Definition).Distinct().Select(n => Store.MinimalSchema(S.Definition(n), load)));
            if (scrollId != null) page["scroll_id"] = scrollId;
            return page;
        }

        /// <summary>Checks and applies the properties and relations of an entity resource; null when done,
        /// else the validation failure.</summary>
        private IResult Write(HttpContext c, Entity e, JObject resource)
        {
            var definition = S.Definition(e.Definition);
            var properties = (JObject)resource["properties"] ?? new JObject();
            var relations = (JObject)resource["relations"] ?? new JObject();
            var identifier = (string)resource["identifier"];
            foreach (var name in properties.Properties().Select(p => p.Name).Concat(relations.Properties().Select(p => p.Name)))
                if (Store.Member(definition, name) is not JObject m || ((string)m["type"] == "Relation") != relations.ContainsKey(name))
                    return Invalid((relations.ContainsKey(name) ? "relations." : "properties.") + name, $"'{name}' is not a member of '{e.Definition}'.");
            if (identifier != null && S.Entities.Values.Any(x => x.Identifier == identifier && x.Id != e.Id))
                return Invalid("identifier", $"The identifier '{identifier}' is already in use.");
            var related = relations.Properties().ToDictionary(p => p.Name, p => p.Value["parents"] ?? p.Value["children"] ??
                new JArray(new[] { p.Value["parent"], p.Value["child"] }.Where(l => l != null && l.HasValues)));
            var missing = related.Values.SelectMany(links => links.Select(IdOf)).FirstOrDefault(id => !S.Entities.ContainsKey(id));
            if (missing != 0) return Invalid("relations", $"Entity {missing} does not exist.");

            foreach (var p in properties.Properties())
            {
                var m = Store.Member(definition, p.Name);
                JToken Wrap(JToken v) => Store.HasDataSource(m) && v.Type == JTokenType.String ? new JObject { ["identifier"] = v }
                    : v is JArray a ? new JArray(a.Select(Wrap)) : v;
                if ((bool?)m["is_multilanguage"] == true && p.Value is JObject values)
                {
                    var merged = e.Properties[p.Name] as JObject ?? new JObject();
                    foreach (var v in values.Properties()) merged[v.Name] = Wrap(v.Value);
                    e.Properties[p.Name] = merged;
                }
                else e.Properties[p.Name] = Wrap(p.Value);
            }

            foreach (var (name, links) in related)
            {
                var m = Store.Member(definition, name);
                var parent = (string)m["role"] == "Parent";
                S.Edges.RemoveAll(x => x.Name == name && (parent ? x.Parent : x.Child) == e.Id);
                // A child of a OneToOne or OneToMany relation has one parent: linking it from a parent moves it.
                if (parent && (string)m["cardinality"] != "ManyToMany") S.Edges.RemoveAll(x => x.Name == name && links.Any(l => IdOf(l) == x.Child));
                S.Edges.AddRange(links.Select(l => parent ? (name, e.Id, IdOf(l)) : (name, IdOf(l), e.Id)));
            }

            e.Identifier = identifier ?? e.Identifier ?? $"{e.Definition}.{Guid.NewGuid():N}";
            e.ModifiedOn = DateTime.UtcNow;
            e.ModifiedBy = User(c);
            return null;
        }

        private void MapEntities(RouteGroupBuilder api)
        {
            api.MapPost("/entities", async (HttpContext c) =>
            {
                var resource = (JObject)await Body(c);
                lock (S)
                {
                    var definition = resource["entitydefinition"]?.HasValues == true ? NameOf(resource["entitydefinition"]) : null;
                    if (S.Definition(definition) == null) return Invalid("entitydefinition", $"The entity definition '{definition}' does not exist.");
                    var e = new Entity { Id = S.NextId(), Definition = definition, CreatedOn = DateTime.UtcNow, CreatedBy = User(c), IsSystemOwned = (bool?)resource["is_system_owned"] ?? false };
                    var failure = Write(c, e, resource);
                    if (failure != null) return failure;
                    S.Entities[e.Id] = e;
                    return Created(c, EntityPath(e.Id));
                }
            });
            api.MapPut("/entities/{id:long}", async (HttpContext c, long id) =>
            {
                var resource = (JObject)await Body(c);
                lock (S)
                {
                    if (!S.Entities.TryGetValue(id, out var e)) return NotFound($"Entity {id} does not exist.");
                    var failure = Write(c, e, resource);
                    e.Version += failure == null ? 1 : 0;
                    return failure ?? Results.NoContent();
                }
            });
            api.MapDelete("/entities/{id:long}", (long id) =>
            {
                lock (S)
                {
                    if (!S.Entities.ContainsKey(id)) return NotFound($"Entity {id} does not exist.");
                    S.Delete(id);
                    return Results.NoContent();
                }
            });
            api.MapGet("/entities/{id:long}", (HttpContext c, long id) =>
            {
                lock (S) return S.Entities.TryGetValue(id, out var e) ? Send(Render(c, e, QueryLoadConfiguration.Full)) : NotFound($"Entity {id} does not exist.");
            });
            api.MapGet("/entities/identifier/{identifier}", (HttpContext c, string identifier) =>
            {
                lock (S)
                {
                    var e = S.Entities.Values.FirstOrDefault(x => x.Identifier == identifier);
                    return e != null ? Send(Render(c, e, QueryLoadConfiguration.Full)) : NotFound($"Entity '{identifier}' does not exist.");
                }
            });
            api.MapPost("/entities/query", async (HttpContext c) =>
            {
                var body = await Body(c);
                var request = body["Query"] != null ? body.ToObject<QueryRequest>(Json) : new QueryRequest { Query = body.ToObject<Query>(Json) };
                var query = request.Query;
                var load = body["Query"] != null ? request.LoadConfiguration : query.LoadConfiguration;
                lock (S)
                {
                    List<Entity> found;
                    try { found = S.Run(query); }
                    catch (NotSupportedException ex) { return Invalid("filter", ex.Message); }
                    var skip = query.Skip ?? 0;
                    var take = query.Take ?? found.Count;
                    string scrollId = null;
                    if (query.ScrollTime != null) S.Scrolls[scrollId = Guid.NewGuid().ToString("N")] = (found.Select(e => e.Id).ToList(), skip + take, take, DateTime.UtcNow + query.ScrollTime.Value);
                    return Send(Page(c, found.Skip(skip).Take(take).ToList(), found.Count, load, scrollId));
                }
            });
            api.MapPost("/entities/scroll", async (HttpContext c) =>
            {
                var request = (await Body(c)).ToObject<ScrollRequest>(Json);
                lock (S)
                {
                    if (request.ScrollId == null || !S.Scrolls.TryGetValue(request.ScrollId, out var scroll) || scroll.Expires < DateTime.UtcNow)
                        return NotFound($"Scroll '{request.ScrollId}' does not exist or has expired.");
                    S.Scrolls[request.ScrollId] = (scroll.Ids, scroll.Position + scroll.Take, scroll.Take, DateTime.UtcNow + request.ScrollTime);
                    var items = scroll.Ids.Skip(scroll.Position).Take(scroll.Take).Where(S.Entities.ContainsKey).Select(id => S.Entities[id]).ToList();
                    return Send(Page(c, items, scroll.Ids.Count, request.LoadConfiguration, request.ScrollId));
                }
            });
            api.MapPost("/entities/{id:long}/lifecycle/{action}", (HttpContext c, long id, string action) =>
            {
                var status = action switch
                {
                    "submit" => "UnderReview", "approve" or "directpublish" or "restore" => "Approved", "reject" => "Rejected", "archive" => "Archived", _ => null
                };
                lock (S)
                {
                    if (!S.Entities.TryGetValue(id, out var asset) || asset.Definition != "M.Asset") return NotFound($"Asset {id} does not exist.");
                    if (status == null) return NotFound($"Life cycle action '{action}' does not exist.");
                    var target = S.Entities.Values.First(e => e.Definition == "M.Final.LifeCycle.Status" && (string)e.Properties["StatusValue"] == status);
                    S.Edges.RemoveAll(x => x.Name == "FinalLifeCycleStatusToAsset" && x.Child == id);
                    S.Edges.Add(("FinalLifeCycleStatusToAsset", target.Id, id));
                    asset.ModifiedOn = DateTime.UtcNow;
                    asset.ModifiedBy = User(c);
                    asset.Version++;
                    return Results.NoContent();
                }
            });
        }

        #endregion

        #region Entity definitions

        private JObject RenderDefinition(HttpContext c, JObject d)
        {
            var resource = Audit(c, (JObject)d.DeepClone());
            resource["self"] = Link(c, DefinitionPath((string)d["name"]));
            foreach (var m in Store.Members(resource).Where(Store.HasDataSource))
                m["datasource"] = Link(c, "/api/datasources/" + Uri.EscapeDataString((string)m["datasource"]));
            return resource;
        }

        /// <summary>A posted definition keeps the names of its members' data sources, not their links.</summary>
        private static JObject StoredDefinition(JObject d)
        {
            foreach (var m in Store.Members(d).Where(m => m["datasource"]?.HasValues == true)) m["datasource"] = NameOf(m["datasource"]);
            return d;
        }

        private void MapDefinitions(RouteGroupBuilder api)
        {
            api.MapGet("/entitydefinitions", (HttpContext c) =>
            {
                var q = c.Request.Query;
                var names = q["definitionsToLoadByName"].ToString().Split(',', StringSplitOptions.RemoveEmptyEntries);
                var ids = q["definitionsToLoadById"].ToString().Split(',', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();
                lock (S)
                {
                    var found = S.Definitions.Where(d => (names.Length == 0 || names.Contains((string)d["name"])) && (ids.Count == 0 || ids.Contains((long)d["id"]))).ToList();
                    var items = found.Skip(int.TryParse(q["skip"], out var skip) ? skip : 0).Take(int.TryParse(q["take"], out var take) ? take : found.Count);
                    return Send(new JObject { ["items"] = new JArray(items.Select(d => RenderDefinition(c, d))), ["total_items"] = found.Count });
                }
            });
            IResult ByName(HttpContext c, string name)
            {
                lock (S) return S.Definition(name) is JObject d ? Send(RenderDefinition(c, d)) : NotFound($"Entity definition '{name}' does not exist.");
            }
            api.MapGet("/entitydefinitions/{name}", ByName);
            api.MapGet("/entitydefinitions/{name}/v2", ByName);
            api.MapGet("/entitydefinitions/id/{id:long}", (HttpContext c, long id) =>
            {
                lock (S) return S.Definitions.FirstOrDefault(d => (long)d["id"] == id) is JObject d ? Send(RenderDefinition(c, d)) : NotFound($"Entity definition {id} does not exist.");
            });
            api.MapPost("/entitydefinitions", async (HttpContext c) =>
            {
                var d = StoredDefinition((JObject)await Body(c));
                lock (S)
                {
                    var name = (string)d["name"];
                    if (string.IsNullOrWhiteSpace(name)) return Invalid("name", "The name is required.");
                    if (S.Definition(name) != null) return Invalid("name", $"The entity definition '{name}' already exists.");
                    d["id"] = S.NextId();
                    d["created_on"] = d["modified_on"] = DateTime.UtcNow;
                    d["created_by"] = d["modified_by"] = User(c);
                    S.Definitions.Add(d);
                    return Created(c, DefinitionPath(name));
                }
            });
            api.MapPut("/entitydefinitions/{name}", async (HttpContext c, string name) =>
            {
                var d = StoredDefinition((JObject)await Body(c));
                lock (S)
                {
                    var old = S.Definition(name);
                    if (old == null) return NotFound($"Entity definition '{name}' does not exist.");
                    foreach (var key in new[] { "id", "created_on", "created_by" }) d[key] = old[key];
                    d["modified_on"] = DateTime.UtcNow;
                    d["modified_by"] = User(c);
                    S.Definitions[S.Definitions.IndexOf(old)] = d;
                    return Results.NoContent();
                }
            });
            IResult Delete(JObject d, string key)
            {
                if (d == null) return NotFound($"Entity definition '{key}' does not exist.");
                S.Definitions.Remove(d);
                foreach (var e in S.Entities.Values.Where(e => e.Definition == (string)d["name"]).ToList()) S.Delete(e.Id);
                return Results.NoContent();
            }
            api.MapDelete("/entitydefinitions/{name}", (string name) => { lock (S) return Delete(S.Definition(name), name); });
            api.MapDelete("/entitydefinitions/id/{id:long}", (long id) => { lock (S) return Delete(S.Definitions.FirstOrDefault(d => (long)d["id"] == id), id.ToString()); });
        }

        #endregion

        #region Data sources, policies, permissions, users

        private static string Snake(string name) => System.Text.RegularExpressions.Regex.Replace(name, "(?<=[a-z])([A-Z])", "_$1").ToLowerInvariant();

        /// <summary>The client posts its data source model as it is (Name, Type, Labels, Values): keys become the
        /// resource's snake case, culture keys of labels stay.</summary>
        private static JToken DataSource(JToken t) => t switch
        {
            JObject o => new JObject(o.Properties().Select(p => new JProperty(Snake(p.Name), Snake(p.Name) == "labels" ? p.Value : DataSource(p.Value)))),
            JArray a => new JArray(a.Select(DataSource)),
            _ => t
        };

        private void MapDataSources(RouteGroupBuilder api)
        {
            JObject Find(string name) => S.DataSources.FirstOrDefault(d => (string)d["name"] == name);
            IResult Save(HttpContext c, JToken body, JObject old)
            {
                var d = (JObject)DataSource(body);
                d["created_on"] = old?["created_on"] ?? DateTime.UtcNow;
                d["created_by"] = old?["created_by"] ?? User(c);
                d["modified_on"] = DateTime.UtcNow;
                d["modified_by"] = User(c);
                if (old != null) S.DataSources[S.DataSources.IndexOf(old)] = d;
                else S.DataSources.Add(d);
                return old != null ? Results.NoContent() : Created(c, "/api/datasources/" + Uri.EscapeDataString((string)d["name"]));
            }
            api.MapGet("/datasources", (HttpContext c) =>
            {
                lock (S) return Send(new JObject { ["items"] = new JArray(S.DataSources.Select(d => Audit(c, (JObject)d.DeepClone()))), ["total_items"] = S.DataSources.Count });
            });
            api.MapGet("/datasources/{name}", (HttpContext c, string name) =>
            {
                lock (S) return Find(name) is JObject d ? Send(Audit(c, (JObject)d.DeepClone())) : NotFound($"Data source '{name}' does not exist.");
            });
            api.MapPost("/datasources", async (HttpContext c) =>
            {
                var body = await Body(c);
                lock (S)
                {
                    var name = (string)DataSource(body)["name"];
                    if (string.IsNullOrWhiteSpace(name) || Find(name) != null) return Invalid("name", $"The data source name '{name}' is missing or in use.");
                    return Save(c, body, null);
                }
            });
            api.MapPut("/datasources/{name}", async (HttpContext c, string name) =>
            {
                var body = await Body(c);
                lock (S) return Find(name) is JObject old ? Save(c, body, old) : NotFound($"Data source '{name}' does not exist.");
            });
            api.MapDelete("/datasources/{name}", (string name) =>
            {
                lock (S) return S.DataSources.Remove(Find(name)) ? Results.NoContent() : NotFound($"Data source '{name}' does not exist.");
            });
        }

        private void MapSecurity(RouteGroupBuilder api)
        {
            bool IsPrincipal(long id) => S.Entities.TryGetValue(id, out var e) && (e.Definition == "User" || e.Definition == "UserGroup");
            api.MapGet("/policies/{id:long}", (HttpContext c, long id) =>
            {
                lock (S)
                {
                    if (!IsPrincipal(id)) return NotFound($"User or user group {id} does not exist.");
                    var policy = Audit(c, S.Policies.TryGetValue(id, out var stored) ? (JObject)stored.DeepClone()
                        : new JObject { ["rules"] = new JArray(), ["member_security"] = new JArray(), ["membergroup_security"] = new JArray() });
                    foreach (var rule in policy["rules"].Children<JObject>())
                        rule["definitions"] = new JArray(rule["definitions"].Select(n => Link(c, DefinitionPath((string)n))));
                    policy[S.Entities[id].Definition == "User" ? "user" : "usergroup"] = Link(c, EntityPath(id));
                    policy["self"] = Link(c, $"/api/policies/{id}");
                    return Send(policy);
                }
            });
            api.MapPost("/policies/{id:long}", async (HttpContext c, long id) =>
            {
                var body = await Body(c);
                lock (S)
                {
                    if (!IsPrincipal(id)) return NotFound($"User or user group {id} does not exist.");
                    foreach (var rule in body["rules"].Children<JObject>())
                    {
                        rule["definitions"] = new JArray((rule["definitions"] ?? new JArray()).Select(NameOf));
                        if (string.IsNullOrEmpty((string)rule["identifier"])) rule["identifier"] = Guid.NewGuid().ToString();
                    }
                    var policy = new JObject
                    {
                        ["rules"] = body["rules"], ["member_security"] = body["member_security"], ["membergroup_security"] = body["membergroup_security"],
                        ["created_on"] = S.Policies.GetValueOrDefault(id)?["created_on"] ?? DateTime.UtcNow,
                        ["created_by"] = S.Policies.GetValueOrDefault(id)?["created_by"] ?? User(c), ["modified_on"] = DateTime.UtcNow, ["modified_by"] = User(c)
                    };
                    S.Policies[id] = policy;
                    return Results.NoContent();
                }
            });

            // The rules of a user's own policy and of the policies of its groups that cover the entity's definition.
            IEnumerable<(long Owner, JObject Rule)> Rules(long user, Entity e) =>
                new[] { user }.Concat(S.Related(user, "UserGroupToUser", "Child")).Where(S.Policies.ContainsKey)
                    .SelectMany(owner => S.Policies[owner]["rules"].Children<JObject>().Select(rule => (owner, rule)))
                    .Where(r => r.rule["definitions"]?.HasValues != true || r.rule["definitions"].Values<string>().Contains(e.Definition));
            api.MapGet("/entities/{id:long}/permissions", (HttpContext c, long id) =>
            {
                lock (S)
                {
                    if (!S.Entities.TryGetValue(id, out var e)) return NotFound($"Entity {id} does not exist.");
                    return Send(new JObject { ["permissions"] = new JArray(Rules(User(c), e).SelectMany(r => r.Rule["permissions"].Values<string>()).Distinct()) });
                }
            });
            api.MapGet("/entities/{id:long}/permissions/{userId:long}", (HttpContext c, long id, long userId) =>
            {
                lock (S)
                {
                    if (!S.Entities.TryGetValue(id, out var e) || S.Username(userId) == null) return NotFound($"Entity {id} or user {userId} does not exist.");
                    var rules = Rules(userId, e).ToList();
                    return Send(new JObject
                    {
                        ["permissions"] = new JArray(rules.SelectMany(r => r.Rule["permissions"].Values<string>()).Distinct().Select(p => new JObject
                        {
                            ["permission"] = p,
                            ["policies"] = new JArray(rules.Where(r => r.Rule["permissions"].Values<string>().Contains(p)).GroupBy(r => r.Owner).Select(g => new JObject
                            {
                                ["is_group_policy"] = g.Key != userId, ["policy"] = Link(c, $"/api/policies/{g.Key}"),
                                ["rule_identifiers"] = new JArray(g.Select(r => r.Rule["identifier"]))
                            }))
                        }))
                    });
                }
            });

            IResult ForUser(long userId, Func<string, IResult> action)
            {
                lock (S)
                {
                    var name = S.Entities.TryGetValue(userId, out var u) && u.Definition == "User" ? S.Username(userId) : null;
                    return name == null ? NotFound($"User {userId} does not exist.") : action(name);
                }
            }
            api.MapPost("/users/{userId:long}/setpassword", async (HttpContext c, long userId) =>
            {
                var password = (string)(await Body(c))?["password"];
                return ForUser(userId, _ =>
                {
                    if (string.IsNullOrWhiteSpace(password)) return Invalid("password", "The password is required.");
                    S.Passwords[userId] = password;
                    return Results.NoContent();
                });
            });
            api.MapPost("/users/{userId:long}/resetpassword", (long userId) => ForUser(userId, name =>
            {
                S.Passwords.Remove(userId);
                Notify("ResetPassword", new JArray("EmailNotification"), new JArray(name), null);
                return Results.NoContent();
            }));
            api.MapPost("/users/{userId:long}/sendconfirmationemail", (long userId) => ForUser(userId, name =>
            {
                Notify("ConfirmationEmail", new JArray("EmailNotification"), new JArray(name), null);
                return Results.NoContent();
            }));
        }

        #endregion

        #region Notifications, commands, scripts, package, fetch jobs, uploads

        private void MapServices(RouteGroupBuilder api)
        {
            api.MapPost("/notifications/{type}", async (HttpContext c, string type) =>
            {
                var body = await Body(c);
                lock (S)
                {
                    var channels = (JArray)body["channels"];
                    if (channels.Values<string>().Contains("EmailNotification") && !S.Entities.Values.Any(e =>
                            e.Definition == "M.Mailing.Template" && (string)e.Properties["M.Mailing.TemplateName"] == type))
                        return NotFound($"Mail template '{type}' does not exist.");
                    var ids = body["recipients"]?.HasValues == true ? body["recipients"].Select(IdOf).ToList()
                        : S.Entities.Values.Where(e => e.Definition == "User").Select(e => e.Id).ToList();
                    if (ids.FirstOrDefault(id => S.Username(id) == null) is var unknown && unknown != 0) return NotFound($"User {unknown} does not exist.");
                    Notify(type, channels, new JArray(ids.Select(S.Username)), body["parameters"]);
                    return Results.NoContent();
                }
            });
            api.MapGet("/notifications", () => { lock (S) return Send(new JObject { ["items"] = new JArray(S.Notifications) }); });

            api.MapPost("/commands/{folder}/{command}", async (HttpContext c, string folder, string command) =>
            {
                var body = await Body(c);
                lock (S)
                {
                    if (folder != "entities" || command != "delete") return NotFound($"Command '{folder}/{command}' does not exist.");
                    var identifiers = body["identifiers"]?.Values<string>().ToList() ?? new();
                    var ids = (body["ids"]?.Values<long>() ?? Enumerable.Empty<long>())
                        .Concat(S.Entities.Values.Where(e => identifiers.Contains(e.Identifier)).Select(e => e.Id)).Where(S.Entities.ContainsKey).Distinct().ToList();
                    ids.ForEach(S.Delete);
                    return Send(new JObject { ["deleted"] = new JArray(ids) });
                }
            });

            // The script body is rendered as a Scriban template with the posted arguments as its
            // variables. The real service instead runs action scripts as C# code.
            api.MapPost("/scripts/{identifier}/execute", async (HttpContext c, string identifier) =>
            {
                var arguments = await Body(c);
                lock (S)
                {
                    if (S.Scripts[identifier] == null) return NotFound($"Action script '{identifier}' does not exist.");
                    static object Script(JToken t) => t switch
                    {
                        JObject o => o.Properties().Aggregate(new ScriptObject(), (so, p) => { so[p.Name] = Script(p.Value); return so; }),
                        JArray a => new ScriptArray(a.Select(Script)),
                        JValue v => v.Value,
                        _ => null
                    };
                    try
                    {
                        var template = Template.Parse((string)S.Scripts[identifier]);
                        if (template.HasErrors) throw new InvalidOperationException(string.Join("; ", template.Messages));
                        var globals = Script(arguments) as ScriptObject ?? new ScriptObject();
                        globals["user"] = S.Username(User(c));
                        var context = new TemplateContext { StrictVariables = true };
                        context.PushGlobal(globals);
                        var text = template.Render(context).Trim();
                        JToken output;
                        try { output = JToken.Parse(text); }
                        catch (JsonException) { output = text; }
                        return Send(new JObject { ["output"] = output });
                    }
                    catch (Exception ex) { return Send(new JObject { ["error"] = ex.Message }, 500); }
                }
            });

            api.MapGet("/package", (HttpContext c) => Send(new JObject
            {
                ["export"] = Link(c, "/api/package/export"),
                ["export_options"] = new JObject { ["href"] = Base(c) + "/api/package/exportoptions{?culture}", ["templated"] = true },
                ["self"] = Link(c, "/api/package")
            }));
            api.MapGet("/package/exportoptions", (string culture) =>
            {
                lock (S)
                {
                    culture ??= S.Cultures().FirstOrDefault();
                    return Send(new JObject { ["items"] = new JObject(S.Definitions.Select(d => new JProperty((string)d["name"], (string)d["labels"]?[culture] ?? (string)d["name"]))) });
                }
            });
            api.MapPost("/package/export", async (HttpContext c) =>
            {
                var body = await Body(c);
                lock (S)
                {
                    var names = body["to_export"].Values<string>().ToList();
                    if (names.FirstOrDefault(n => S.Definition(n) == null) is string unknown) return Invalid("to_export", $"'{unknown}' is not an export option.");
                    var since = (DateTime?)body["since"];
                    var definitions = names.Select(S.Definition).Where(d => (((bool?)body["include_system_owned"] ?? true) || (bool?)d["is_system_owned"] != true)
                        && (since == null || ((DateTime?)d["modified_on"] ?? DateTime.MinValue) >= since));
                    var id = S.NextId();
                    // The download order holds copies of the chosen definitions, and no package
                    // file is built. The real service's export produces a package to download.
                    S.Orders[id] = new JObject { ["id"] = id, ["definitions"] = new JArray(definitions.Select(d => d.DeepClone())), ["created_on"] = DateTime.UtcNow };
                    return Created(c, $"/api/downloadorders/{id}");
                }
            });
            api.MapGet("/downloadorders/{id:long}", (long id) => { lock (S) return S.Orders.TryGetValue(id, out var o) ? Send(o) : NotFound($"Download order {id} does not exist."); });

            api.MapPost("/dam/fetchjobs", async (HttpContext c) =>
            {
                var body = await Body(c);
                lock (S)
                {
                    var asset = body["asset"]?.HasValues == true ? IdOf(body["asset"]) : 0;
                    if (!S.Entities.TryGetValue(asset, out var e) || e.Definition != "M.Asset") return NotFound($"Asset {asset} does not exist.");
                    var id = S.NextId();
                    // The job is stored as Pending and nothing in this stub ever fetches its files
                    // or changes its state. The real service processes fetch jobs and adds the
                    // fetched files to the asset.
                    S.Jobs[id] = new JObject { ["id"] = id, ["asset"] = asset, ["state_description"] = body["state_description"], ["files"] = body["files"], ["state"] = "Pending" };
                    return Created(c, $"/api/dam/fetchjobs/{id}");
                }
            });
            api.MapGet("/dam/fetchjobs/{id:long}", (long id) => { lock (S) return S.Jobs.TryGetValue(id, out var j) ? Send(j) : NotFound($"Fetch job {id} does not exist."); });

            api.MapPost("/v2.0/upload", async (HttpContext c) =>
            {
                var body = (JObject)await Body(c);
                lock (S)
                {
                    var action = (string)body["action"]?["name"];
                    if (action != "NewAsset" && action != "NewMainFile") return Invalid("action", $"Upload action '{action}' is not supported.");
                    var asset = (long?)body["action"]["parameters"]?["AssetId"];
                    if (action == "NewMainFile" && (asset == null || S.Entities.GetValueOrDefault(asset.Value)?.Definition != "M.Asset"))
                        return NotFound($"Asset {asset} does not exist.");
                    var id = Guid.NewGuid().ToString("N");
                    body["parts"] = new JObject();
                    S.Uploads[id] = body;
                    // The upload location points back at this server, and the blob parts are kept
                    // in the store's memory. The real service hands out a location in its file
                    // storage for the upload.
                    return Created(c, "/api/v2.0/upload/blob?upload_identifier=" + id, new JObject
                    {
                        ["upload_identifier"] = id, ["file_identifier"] = Guid.NewGuid().ToString("N"), ["storage_identifier"] = "memory"
                    });
                }
            });
            api.MapPost("/v2.0/upload/blob", async (HttpContext c, string upload_identifier, int? chunks, int? chunk) =>
            {
                var form = c.Request.HasFormContentType ? await c.Request.ReadFormAsync() : null;
                byte[] bytes = null;
                if (form?.Files["file"] is IFormFile file)
                {
                    using var stream = new MemoryStream();
                    await file.CopyToAsync(stream);
                    bytes = stream.ToArray();
                }
                lock (S)
                {
                    if (upload_identifier == null || !S.Uploads.TryGetValue(upload_identifier, out var upload)) return NotFound($"Upload '{upload_identifier}' does not exist.");
                    var parts = (JObject)upload["parts"];
                    if (chunk != null) parts[chunk.ToString()] = bytes;
                    else if (chunks != null)
                    {
                        if (Enumerable.Range(0, chunks.Value).Any(i => parts[i.ToString()] == null)) return Invalid("chunks", "Not every chunk was uploaded.");
                        upload["content"] = Enumerable.Range(0, chunks.Value).SelectMany(i => (byte[])parts[i.ToString()]).ToArray();
                    }
                    else upload["content"] = bytes;
                    return Results.NoContent();
                }
            });
            api.MapPost("/v2.0/upload/finalize", async (HttpContext c) =>
            {
                var body = await Body(c);
                lock (S)
                {
                    var id = (string)body["upload_identifier"];
                    if (id == null || !S.Uploads.TryGetValue(id, out var upload)) return NotFound($"Upload '{id}' does not exist.");
                    var content = (byte[])upload["content"];
                    if (content == null || content.Length != (long)upload["file_size"]) return Invalid("file_size", "The uploaded file does not have the announced size.");
                    var name = (string)upload["file_name"];
                    var asset = (long?)upload["action"]["parameters"]?["AssetId"] is long existing ? S.Entities[existing] : null;
                    if (asset == null)
                    {
                        asset = new Entity { Id = S.NextId(), Definition = "M.Asset", Identifier = $"M.Asset.{Guid.NewGuid():N}", CreatedOn = DateTime.UtcNow, CreatedBy = User(c) };
                        asset.Properties["Title"] = name;
                        S.Entities[asset.Id] = asset;
                        S.Edges.Add(("FinalLifeCycleStatusToAsset", S.Entities.Values.First(e => (string)e.Properties["StatusValue"] == "Created").Id, asset.Id));
                    }
                    asset.Properties["FileName"] = name;
                    asset.ModifiedOn = DateTime.UtcNow;
                    asset.ModifiedBy = User(c);
                    S.Uploads.Remove(id);
                    return Send(new JObject { ["asset_id"] = asset.Id, ["asset_identifier"] = asset.Identifier, ["success"] = true, ["message"] = $"{name} uploaded ({content.Length} bytes)." });
                }
            });
        }

        #endregion

        private void MapRoutes(WebApplication app)
        {
            var lifetime = TimeSpan.FromSeconds(double.TryParse(app.Configuration["OAuth:TokenSeconds"], out var seconds) ? seconds : 3600);
            app.MapPost("/oauth/token", async (HttpContext c) =>
            {
                var f = await c.Request.ReadFormAsync();
                lock (S)
                {
                    if ((string)S.Clients[f["client_id"].ToString()] != f["client_secret"]) return Send(new JObject { ["error"] = "invalid_client" }, 401);
                    long user;
                    if (f["grant_type"] == "password" && S.UserId(f["username"]) is long id && S.Passwords.GetValueOrDefault(id) is string password && password == f["password"])
                        user = id;
                    else if (f["grant_type"] == "refresh_token" && S.RefreshTokens.Remove(f["refresh_token"].ToString(), out var owner))
                        user = owner;
                    else return Send(new JObject { ["error"] = "invalid_grant" }, 400);
                    var access = Guid.NewGuid().ToString("N");
                    var refresh = Guid.NewGuid().ToString("N");
                    S.AccessTokens[access] = (user, DateTime.UtcNow + lifetime);
                    S.RefreshTokens[refresh] = user;
                    return Send(new JObject { ["access_token"] = access, ["token_type"] = "bearer", ["expires_in"] = (long)lifetime.TotalSeconds, ["refresh_token"] = refresh });
                }
            });

            var api = app.MapGroup("/api").AddEndpointFilter(async (context, next) =>
            {
                var c = context.HttpContext;
                var header = c.Request.Headers.Authorization.ToString();
                lock (S)
                {
                    // Only the bearer token is checked here, and no later request is checked
                    // against the policies the security routes store. The real service applies the
                    // user's permissions to what each request may read or change.
                    if (!header.StartsWith("Bearer ") || !S.AccessTokens.TryGetValue(header.Substring(7), out var token) || token.Expires < DateTime.UtcNow)
                        return Send(new JObject { ["Message"] = "The access token is missing, unknown or expired." }, 401);
                    var impersonated = c.Request.Headers["X-Impersonate"].ToString();
                    c.Items["user"] = impersonated == "" ? token.User : S.UserId(impersonated) ?? token.User;
                }
                return await next(context);
            });
            api.MapGet("", (HttpContext c) => Send(new JObject
            {
                ["file_version"] = app.Configuration["ContentHub:Version"] ?? "4.2.0.0",
                ["minimum_sdk_version"] = app.Configuration["ContentHub:MinimumSdkVersion"] ?? "1.0.0.0",
                ["routes"] = new JObject(Routes.Select(r => new JProperty(r.Name, new JObject { ["href"] = Base(c) + r.Path, ["templated"] = r.Path.Contains('{') })))
            }));
            MapEntities(api);
            MapDefinitions(api);
            MapDataSources(api);
            MapSecurity(api);
            MapServices(api);
        }
    }
}

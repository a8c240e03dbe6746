// The SDK's short example: creates the client from settings (Endpoint, ClientId, ClientSecret,
// UserName, Password, and Definition and Property with their defaults M.Asset and Title, given as
// --Name=value), then makes an entity of the definition with a value of the string property, saves
// it, reads it back by id and by identifier, queries it with a LINQ Query, deletes it, and prints
// each result.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Base.Querying;
using Dortenex.M.Base.Querying.Linq;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Sdk.WebClient;
using Dortenex.M.Sdk.WebClient.Authentication;

public static class Program
{
    public static async Task Main(string[] args)
    {
        var settings = args.Select(a => a.TrimStart('-').Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
        string Setting(string name) => settings.TryGetValue(name, out var value) ? value : throw new ArgumentException($"Setting --{name}=... is missing.");

        var client = MClientFactory.CreateMClient(new Uri(Setting("Endpoint")), new OAuthPasswordGrant
        {
            ClientId = Setting("ClientId"), ClientSecret = Setting("ClientSecret"), UserName = Setting("UserName"), Password = Setting("Password")
        });
        var definition = settings.GetValueOrDefault("Definition", "M.Asset");
        var property = settings.GetValueOrDefault("Property", "Title");

        var entity = await client.EntityFactory.CreateAsync(definition);
        var identifier = $"example.{Guid.NewGuid():N}";
        entity.Identifier = identifier;
        entity.SetPropertyValue(property, "Example");
        var id = await client.Entities.SaveAsync(entity);
        Console.WriteLine($"Saved {definition} entity {id} ({identifier})");

        var byId = await client.Entities.GetAsync(id, EntityLoadConfiguration.Full);
        Console.WriteLine($"By id: {byId.Id} {byId.Identifier} {property}={byId.GetPropertyValue<string>(property)}");
        var byIdentifier = await client.Entities.GetAsync(identifier);
        Console.WriteLine($"By identifier: {byIdentifier.Id} created on {byIdentifier.CreatedOn:u}");

        var query = Query.CreateQuery(entities => from e in entities
                                                  where e.DefinitionName == definition && e.Property(property) == "Example"
                                                  orderby e.CreatedOn descending
                                                  select e);
        var result = await client.Querying.QueryAsync(query);
        Console.WriteLine($"Query: {result.TotalNumberOfResults} found, ids {string.Join(", ", result.Items.Select(e => e.Id))}");

        await client.Entities.DeleteAsync(id);
        Console.WriteLine($"Deleted {id}; by id now: {(await client.Entities.GetAsync(id))?.Id.ToString() ?? "none"}");
    }
}

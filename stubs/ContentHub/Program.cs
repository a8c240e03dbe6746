// Stands in for the content hub server: one ASP.NET Core app on 127.0.0.1 (port from --urls,
// default 5080) with an in-memory store seeded from data.json (setting DataFile overrides the path).
// Each part of the server maps its own routes from the store: GraphQL.cs for the GraphQL API and
// the public-link content, Rest.cs for the REST API of the web client (store in Store.cs).
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Newtonsoft.Json.Linq;

namespace ContentHub
{
    public class Program
    {
        public static void Main(string[] args) => Create(args).Run();

        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
                builder.WebHost.UseUrls("http://127.0.0.1:5080");
            var app = builder.Build();
            var data = JObject.Parse(File.ReadAllText(app.Configuration["DataFile"] ?? Path.Combine(AppContext.BaseDirectory, "data.json")));
            GraphQLApi.Map(app, data);
            RestApi.Map(app, data);
            return app;
        }
    }
}

// Stands in for the content hub's GraphQL API (/api/graphql/v1 and /api/graphql/preview/v1, with the
// X-GQL-Token header checked against the setting GraphQL:Token) and its public-link content URLs
// (/api/public/content/{relativeUrl}?v=&t=), over the products, assets, public links and rendition
// transformations of the data file. Queries are parsed and executed by GraphQL.NET; the page size is
// the setting GraphQL:PageSize (default 10).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using GraphQL;
using GraphQL.Resolvers;
using GraphQL.Types;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using GraphQLSerializer = GraphQL.NewtonsoftJson.GraphQLSerializer;
using GraphQLRequest = GraphQL.Transport.GraphQLRequest;

namespace ContentHub
{
    public class Product
    {
        public string Id { get; set; }
        public string ProductNumber { get; set; }
        public string ProductName { get; set; }
        public string ProductGalleryAssetsInSortedOrder { get; set; }
        public string[] ProductToGalleryAsset { get; set; } = Array.Empty<string>();
    }

    public class Asset
    {
        public string Id { get; set; }
        public string FileName { get; set; }
        public string[] AssetToPublicLink { get; set; } = Array.Empty<string>();
    }

    public class PublicLink
    {
        public string Id { get; set; }
        public string RelativeUrl { get; set; }
        public string Resource { get; set; }
        public string VersionHash { get; set; }
        /// <summary>Base64 of the original file; Renditions holds base64 per transformation name.</summary>
        public string Content { get; set; }
        public Dictionary<string, string> Renditions { get; set; } = new();
    }

    public class Transformation
    {
        public string Id { get; set; }
        public string Transformation_Name { get; set; }
        public int? Transformation_Width { get; set; }
        public int? Transformation_Height { get; set; }
    }

    public class GraphQLStore
    {
        public List<Product> Products { get; set; } = new();
        public List<Asset> Assets { get; set; } = new();
        public List<PublicLink> PublicLinks { get; set; } = new();
        public List<Transformation> Transformations { get; set; } = new();
    }

    public class PageInfo
    {
        public string EndCursor { get; set; }
        public bool HasNext { get; set; }
    }

    public class Page
    {
        public List<object> Results { get; set; }
        public int Total { get; set; }
        public PageInfo PageInfo { get; set; }
    }

    public static class GraphQLApi
    {
        private const string Sdl = @"
type PageInfo { endCursor: String hasNext: Boolean! }
input M_PCM_ProductFilter { id_eq: ID productNumber_eq: String productName_eq: String }
input M_PublicLinkFilter { id_eq: ID relativeUrl_eq: String resource_eq: String }
enum M_Rendition_TransformationOrderBy { TRANSFORMATION_NAME_ASC TRANSFORMATION_NAME_DESC }
type M_PCM_Product { id: ID! productNumber: String productName: String productGalleryAssetsInSortedOrder: String productToGalleryAsset(after: String, first: Int): M_AssetPage }
type M_Asset { id: ID! fileName: String assetToPublicLink(where: M_PublicLinkFilter, after: String, first: Int): M_PublicLinkPage }
type M_PublicLink { id: ID! relativeUrl: String resource: String versionHash: String }
type M_Rendition_Transformation { id: ID! transformation_Name: String transformation_Width: Int transformation_Height: Int }
type M_PCM_ProductPage { results: [M_PCM_Product] total: Int! pageInfo: PageInfo! }
type M_AssetPage { results: [M_Asset] total: Int! pageInfo: PageInfo! }
type M_PublicLinkPage { results: [M_PublicLink] total: Int! pageInfo: PageInfo! }
type M_Rendition_TransformationPage { results: [M_Rendition_Transformation] total: Int! pageInfo: PageInfo! }
type Query {
  allM_PCM_Product(where: M_PCM_ProductFilter, after: String, first: Int): M_PCM_ProductPage
  allM_Rendition_Transformation(after: String, first: Int, orderBy: M_Rendition_TransformationOrderBy): M_Rendition_TransformationPage
}";

        public static void Map(WebApplication app, JObject data)
        {
            var store = data.ToObject<GraphQLStore>();
            var token = app.Configuration["GraphQL:Token"];
            var pageSize = int.TryParse(app.Configuration["GraphQL:PageSize"], out var size) ? size : 10;
            var schema = Schema.For(Sdl, builder =>
            {
                void Resolve(string type, string field, Func<IResolveFieldContext, object> resolve) =>
                    builder.Types.For(type).FieldFor(field).Resolver = new FuncFieldResolver<object>(resolve);
                Resolve("Query", "allM_PCM_Product", ctx => Paged(ctx, Where(ctx, store.Products), pageSize));
                Resolve("Query", "allM_Rendition_Transformation", ctx => Paged(ctx, OrderBy(ctx, store.Transformations), pageSize));
                Resolve("M_PCM_Product", "productToGalleryAsset", ctx =>
                    Paged(ctx, store.Assets.Where(a => ((Product)ctx.Source).ProductToGalleryAsset.Contains(a.Id)), pageSize));
                Resolve("M_Asset", "assetToPublicLink", ctx =>
                    Paged(ctx, Where(ctx, store.PublicLinks.Where(l => ((Asset)ctx.Source).AssetToPublicLink.Contains(l.Id))), pageSize));
            });
            var executer = new DocumentExecuter();
            var serializer = new GraphQLSerializer();

            async Task Execute(HttpContext context)
            {
                if (string.IsNullOrEmpty(token) || context.Request.Headers["X-GQL-Token"] != token)
                {
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    return;
                }
                using var reader = new StreamReader(context.Request.Body);
                var request = serializer.Deserialize<GraphQLRequest>(await reader.ReadToEndAsync());
                var result = await executer.ExecuteAsync(options =>
                {
                    options.Schema = schema;
                    options.Query = request?.Query;
                    options.Variables = request?.Variables;
                    options.CancellationToken = context.RequestAborted;
                });
                context.Response.ContentType = "application/json";
                await context.Response.WriteAsync(serializer.Serialize(result), context.RequestAborted);
            }

            app.MapPost("/api/graphql/v1", Execute);
            app.MapPost("/api/graphql/preview/v1", Execute);
            app.MapGet("/api/public/content/{**relativeUrl}", (string relativeUrl, string v, string t) =>
            {
                var link = store.PublicLinks.FirstOrDefault(l => l.RelativeUrl == relativeUrl && l.VersionHash == v);
                if (link == null)
                    return Results.NotFound();
                // A transformation name goes only to a rendition stored in the data file, and a
                // name with no stored rendition falls back to the original file. Nothing is
                // resized in this stub, whereas the real service builds the rendition from the
                // transformation.
                var content = t != null && link.Renditions.TryGetValue(t, out var rendition) ? rendition : link.Content;
                // Every file is served as application/octet-stream here, whatever its kind. The
                // real service answers with the file's own media type.
                return Results.Bytes(Convert.FromBase64String(content), "application/octet-stream");
            });
        }

        private static object Value(object item, string field) =>
            item.GetType().GetProperty(field, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)?.GetValue(item);

        /// <summary>Keeps the items whose field equals each "field_eq" value of the where argument.</summary>
        private static IEnumerable<T> Where<T>(IResolveFieldContext ctx, IEnumerable<T> items)
        {
            var where = ctx.GetArgument<Dictionary<string, object>>("where") ?? new Dictionary<string, object>();
            foreach (var (key, value) in where.Where(w => w.Key.EndsWith("_eq")))
                items = items.Where(i => Equals(Value(i, key[..^3])?.ToString(), value?.ToString()));
            return items;
        }

        /// <summary>Sorts by an orderBy value of the form FIELD_NAME_ASC or FIELD_NAME_DESC.</summary>
        private static IEnumerable<T> OrderBy<T>(IResolveFieldContext ctx, IEnumerable<T> items)
        {
            var orderBy = ctx.GetArgument<object>("orderBy")?.ToString();
            if (string.IsNullOrEmpty(orderBy))
                return items;
            var field = orderBy[..orderBy.LastIndexOf('_')];
            return orderBy.EndsWith("_DESC")
                ? items.OrderByDescending(i => Value(i, field), Comparer<object>.Default)
                : items.OrderBy(i => Value(i, field), Comparer<object>.Default);
        }

        /// <summary>One page of the items; the cursor is the offset of the next item.</summary>
        private static Page Paged<T>(IResolveFieldContext ctx, IEnumerable<T> items, int pageSize)
        {
            var all = items.Cast<object>().ToList();
            var start = int.TryParse(ctx.GetArgument<string>("after"), out var after) ? after : 0;
            var results = all.Skip(start).Take(ctx.GetArgument("first", pageSize)).ToList();
            var end = start + results.Count;
            return new Page { Results = results, Total = all.Count, PageInfo = new PageInfo { EndCursor = end.ToString(), HasNext = end < all.Count } };
        }
    }
}

// Stands in for Dataverse (its Web API and its sign-in) as far as the Dataverse client
// (Microsoft.PowerPlatform.Dataverse.Client, connection string AuthType=ClientSecret;SkipDiscovery=true)
// calls it: the 401 challenge on /XRMServices/2011/Organization.svc/web naming the token authority,
// the client-credentials token at /tfp/{tenant}/{policy}/oauth2/v2.0/token, RetrieveCurrentOrganization,
// and GET /api/data/v9.2/{table} over the tables of dataverse-data.json (setting DataFile), with $filter
// (clauses joined by "and": eq on a string, ge on a date), $select and paging by @odata.nextLink
// (setting PageSize). It listens on Address (default 127.0.0.2), ports 80 and 443, as the client needs
// the default ports; the HTTPS certificate is made at start and written, after the system CA bundle,
// to CertFile (default <temp>/dataverse-stand-in.pem), which the client trusts through SSL_CERT_FILE.
// Tokens go to ClientId/ClientSecret (defaults sync-client/sync-secret).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dataverse
{
    public class Program
    {
        public static void Main(string[] args) => Create(args).Run();

        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            var config = builder.Configuration;
            var address = config["Address"] ?? "127.0.0.2";
            var certificate = CreateCertificate(address, config["CertFile"] ?? Path.Combine(Path.GetTempPath(), "dataverse-stand-in.pem"));
            builder.WebHost.ConfigureKestrel(k =>
            {
                k.Listen(IPAddress.Parse(address), 80);
                k.Listen(IPAddress.Parse(address), 443, l => l.UseHttps(certificate));
            });
            var app = builder.Build();
            using var reader = new JsonTextReader(File.OpenText(config["DataFile"] ?? Path.Combine(AppContext.BaseDirectory, "dataverse-data.json"))) { DateParseHandling = DateParseHandling.None };
            var tables = JObject.Load(reader);
            // Paging here is a fixed setting; Dataverse takes the page size from the request's
            // Prefer: odata.maxpagesize header, which this stub ignores.
            var pageSize = int.Parse(config["PageSize"] ?? "50");
            var authority = $"https://{address}/tfp/{config["Tenant"] ?? "dataverse"}/{config["Policy"] ?? "b2c_1_sync"}/oauth2";
            var tokens = new ConcurrentDictionary<string, DateTime>();

            app.Use(async (context, next) =>
            {
                var path = context.Request.Path.Value ?? "";
                var token = context.Request.Headers.Authorization.ToString();
                if ((path.StartsWith("/api/data/") || path.StartsWith("/XRMServices/")) &&
                    !(token.StartsWith("Bearer ") && tokens.TryGetValue(token.Substring(7), out var expires) && expires > DateTime.UtcNow))
                {
                    context.Response.Headers.WWWAuthenticate = $"Bearer authorization_uri={authority}/authorize, resource_id=https://{address}/";
                    await Error(context, 401, "0x80072560", "The user is not authenticated.");
                    return;
                }
                await next();
            });

            app.MapPost("/tfp/{tenant}/{policy}/oauth2/v2.0/token", async context =>
            {
                var form = await context.Request.ReadFormAsync();
                if (form["grant_type"] != "client_credentials" || form["client_id"] != (config["ClientId"] ?? "sync-client") ||
                    form["client_secret"] != (config["ClientSecret"] ?? "sync-secret"))
                {
                    context.Response.StatusCode = 401;
                    await context.Response.WriteAsJsonAsync(new { error = "invalid_client", error_description = "Unknown client or secret." });
                    return;
                }
                var token = Guid.NewGuid().ToString("N");
                tokens[token] = DateTime.UtcNow.AddHours(1);
                await context.Response.WriteAsJsonAsync(new { token_type = "Bearer", expires_in = 3600, access_token = token });
            });

            app.MapGet("/api/data/{version}/{table}", async (HttpContext context, string version, string table) =>
            {
                var baseUrl = $"{context.Request.Scheme}://{context.Request.Host}";
                if (table.StartsWith("RetrieveCurrentOrganization("))
                {
                    await Json(context, new JObject { ["Detail"] = new JObject
                    {
                        ["OrganizationVersion"] = "9.2.0.0",
                        ["Endpoints"] = new JObject { ["Keys"] = new JArray("OrganizationDataService"), ["Values"] = new JArray(baseUrl + "/XRMServices/2011/OrganizationData.svc") }
                    } });
                    return;
                }
                if (tables[table] is not JArray rows)
                {
                    await Error(context, 404, "0x80060888", $"Resource not found for the segment '{table}'.");
                    return;
                }
                IEnumerable<JObject> found = rows.OfType<JObject>();
                foreach (var clause in context.Request.Query["$filter"].SelectMany(f => Regex.Split(f, @"\s+and\s+", RegexOptions.IgnoreCase)))
                {
                    var match = Regex.Match(clause, @"^\s*(\w+)\s+(eq|ge)\s+(.+?)\s*$");
                    if (!match.Success)
                    {
                        await Error(context, 400, "0x80060888", $"The filter '{clause}' is not supported.");
                        return;
                    }
                    var (field, op, value) = (match.Groups[1].Value, match.Groups[2].Value, match.Groups[3].Value);
                    // String eq here is ordinal and case-sensitive, while Dataverse compares
                    // strings without regard to case; a column missing from a row simply fails to
                    // match here, where Dataverse answers 400 for an unknown column.
                    found = op == "eq"
                        ? found.Where(r => r[field]?.Type == JTokenType.String && value == "'" + ((string)r[field]).Replace("'", "''") + "'")
                        : found.Where(r => DateTimeOffset.TryParse((string)r[field], CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var date) &&
                                           date >= DateTimeOffset.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal));
                }
                var select = context.Request.Query["$select"].ToString();
                // The skip token is a plain row offset here, for example 50 for the second page
                // when PageSize is 50; Dataverse puts an encoded paging cookie in $skiptoken.
                var skip = int.TryParse(context.Request.Query["$skiptoken"], out var s) ? s : 0;
                var list = found.ToList();
                // $select keeps only the named properties here; Dataverse also returns each row's
                // primary key and @odata.etag.
                var page = new JArray(list.Skip(skip).Take(pageSize).Select(r => select.Length == 0 ? r
                    : new JObject(r.Properties().Where(p => select.Split(',').Contains(p.Name)))));
                var result = new JObject { ["@odata.context"] = $"{baseUrl}/api/data/{version}/$metadata#{table}", ["value"] = page };
                if (skip + pageSize < list.Count)
                    result["@odata.nextLink"] = baseUrl + context.Request.Path + QueryString.Create(context.Request.Query
                        .Where(q => q.Key != "$skiptoken").Select(q => new KeyValuePair<string, string>(q.Key, q.Value))
                        .Append(new KeyValuePair<string, string>("$skiptoken", (skip + pageSize).ToString())));
                await Json(context, result);
            });
            return app;
        }

        private static Task Json(HttpContext context, JToken body, int status = 200)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; odata.metadata=minimal";
            return context.Response.WriteAsync(body.ToString(Formatting.None));
        }

        private static Task Error(HttpContext context, int status, string code, string message) =>
            Json(context, new JObject { ["error"] = new JObject { ["code"] = code, ["message"] = message } }, status);

        private static X509Certificate2 CreateCertificate(string address, string certFile)
        {
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=" + address, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddIpAddress(IPAddress.Parse(address));
            request.CertificateExtensions.Add(names.Build());
            using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
            const string systemBundle = "/etc/ssl/certs/ca-certificates.crt";
            File.WriteAllText(certFile, (File.Exists(systemBundle) ? File.ReadAllText(systemBundle) : "") + certificate.ExportCertificatePem() + "\n");
            return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
        }
    }
}

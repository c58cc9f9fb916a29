// Replacement of the app's catalogue server (own code): minimal API answering /api/list, /api/config and /api/error from data/*.json.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();

string dataDir = Path.Combine(AppContext.BaseDirectory, "data");
var readOptions = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
var writeOptions = new JsonSerializerOptions { PropertyNamingPolicy = null, WriteIndented = false,
    Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
JsonNode Load(string file) => JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, file)), null, readOptions);
IResult Json(JsonNode node) => Results.Text(node.ToJsonString(writeOptions), "application/json; charset=utf-8");

// Title list: index "name" filters by name (no hits = 404); any other index returns every title.
app.MapGet("/api/list", (string index, string args) =>
{
    var titles = Load("dramas.json").AsArray();
    if (index != "name") return Json(titles);
    string needle = args ?? "";
    var hits = titles.Where(t => ((string)t["name"] ?? "").Contains(needle, StringComparison.OrdinalIgnoreCase))
                     .Select(t => t.DeepClone()).ToArray();
    return hits.Length == 0 ? Results.NotFound() : Json(new JsonArray(hits));
});

// Ad configuration, as stored.
app.MapGet("/api/config", () => Json(Load("config.json")));

// Error/usage report: the decoded query string goes to standard output.
app.MapGet("/api/error", (HttpRequest request) =>
{
    string query = WebUtility.UrlDecode((request.QueryString.Value ?? "").TrimStart('?'));
    Console.WriteLine("[REPORT] " + query.Replace("\r", " ").Replace("\n", " "));
    Console.Out.Flush();
    return Results.Text("OK");
});

app.Lifetime.ApplicationStarted.Register(() =>
{
    Console.WriteLine("Server listening on " + string.Join(", ", app.Urls));
    Console.Out.Flush();
});
app.Run();

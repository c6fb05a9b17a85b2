// Stand-in for TMDB's movie search API and the posts API (jsonplaceholder), which these machines
// can't reach: one small local server doing the same work on its own data (movies.json,
// posts.json). Posts live in memory once read. Start it with --urls http://127.0.0.1:5000.
using System.Text.Json;
using System.Text.Json.Nodes;

var web = new JsonSerializerOptions(JsonSerializerDefaults.Web);
var movies = JsonSerializer.Deserialize<List<JsonObject>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "movies.json")));
var posts = JsonSerializer.Deserialize<List<Post>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "posts.json")), web);
var nextId = posts.Max(p => p.Id) + 1;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();

// Logs each request, and keeps its body for the handlers, whatever its content type.
app.Use(async (context, next) =>
{
    var body = await new StreamReader(context.Request.Body).ReadToEndAsync();
    Console.WriteLine(context.Request.Method + " " + context.Request.Path + context.Request.QueryString + " " + body);
    context.Items["body"] = body;
    await next();
});

app.MapGet("/3/search/movie", (string query) =>
{
    var results = string.IsNullOrEmpty(query) ? new List<JsonObject>()
        : movies.Where(m => m["title"].GetValue<string>().Contains(query, StringComparison.OrdinalIgnoreCase)).ToList();
    return new { page = 1, results, total_results = results.Count, total_pages = 1 };
});

app.MapGet("/posts", () =>
{
    lock (posts)
    {
        return posts.ToList();
    }
});

app.MapPost("/posts", (HttpContext context) =>
{
    var post = JsonSerializer.Deserialize<Post>((string)context.Items["body"], web);
    lock (posts)
    {
        post = post with { Id = nextId++ };
        posts.Add(post);
    }
    return Results.Created("/posts/" + post.Id, post);
});

app.MapPut("/posts/{id:int}", (int id, HttpContext context) =>
{
    var update = JsonSerializer.Deserialize<Post>((string)context.Items["body"], web);
    lock (posts)
    {
        var index = posts.FindIndex(p => p.Id == id);
        if (index < 0)
        {
            return Results.NotFound();
        }
        posts[index] = posts[index] with { Title = update.Title, Body = update.Body };
        return Results.Ok(posts[index]);
    }
});

app.MapDelete("/posts/{id:int}", (int id) =>
{
    lock (posts)
    {
        return posts.RemoveAll(p => p.Id == id) > 0 ? Results.Ok() : Results.NotFound();
    }
});

app.Run();

record Post(int UserId, int Id, string Title, string Body);

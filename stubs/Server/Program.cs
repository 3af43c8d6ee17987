// Stand-in for the game's server: it pages through the word lists in words.json beside it,
// a few items a page after last_id, in id order, and answers [] when none is left.
// Start it with: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
using System.Text.Json;

public static class Server
{
    const int PageSize = 2;
    static readonly string[] Fields = { "id", "word", "id_level", "name", "word_length" };

    public static void Main(string[] args)
    {
        build(args).Run();
    }

    public static WebApplication build(string[] args)
    {
        WebApplication app = WebApplication.CreateBuilder(args).Build();
        var data = JsonSerializer.Deserialize<Dictionary<string, List<Dictionary<string, string>>>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "words.json")));
        app.MapPost("api/get/words", async (HttpRequest request) =>
        {
            IFormCollection form = await request.ReadFormAsync();
            return page(data["words"].Where(i => i["id_level"] == form["level"] && i["word_length"] == form["charcount"]), form["last_id"]);
        });
        app.MapPost("api/get/image_words", async (HttpRequest request) =>
        {
            IFormCollection form = await request.ReadFormAsync();
            return page(data["image_words"].Where(i => i["tags"] == form["tags"]), form["last_id"]);
        });
        return app;
    }

    static IResult page(IEnumerable<Dictionary<string, string>> items, string lastId)
    {
        return Results.Json(items.Where(i => int.Parse(i["id"]) > int.Parse(lastId)).OrderBy(i => int.Parse(i["id"])).Take(PageSize)
            .Select(i => Fields.ToDictionary(f => f, f => i.GetValueOrDefault(f, ""))));
    }
}

using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Linq;
using System.Text.Json;

// A working replacement of the anti-addiction server and of the game server's switch query, on 127.0.0.1:9185.
// The game reaches it as its HTTP proxy (http_proxy=http://127.0.0.1:9185), so the absolute URL stands in each request line.
// Arguments: the verifications file ("ai pi" a line; no pi: still pending), the switches file, the upload log.
public class Server
{
    static readonly string[] recordKeys = { "si", "bt", "ot", "ct", "di", "pi" };

    public static void Main(string[] args)
    {
        string verifications = args[0], switches = args[1], uploads = args[2];
        WebApplicationBuilder builder = WebApplication.CreateBuilder();
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        WebApplication app = builder.Build();

        app.MapPost("/check/zf", (string ai) =>
        {
            string[] found = File.ReadAllLines(verifications).Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                .FirstOrDefault(l => l.Length > 0 && l[0] == ai);
            if (found == null)
            {
                return Results.Json(new { errcode = 1, errmsg = "unknown ai", ai = "", pi = "" });
            }
            return Results.Json(new { errcode = 0, errmsg = "ok", ai = found[0], pi = found.Length > 1 ? found[1] : "" });
        });

        app.MapPost("/uploaddata/zf", async (HttpRequest request) =>
        {
            string record = await new StreamReader(request.Body).ReadToEndAsync();
            try
            {
                JsonElement json = JsonDocument.Parse(record).RootElement;
                if (recordKeys.All(k => json.TryGetProperty(k, out _)))
                {
                    File.AppendAllText(uploads, record + "\n");
                    Console.WriteLine("upload " + record);
                    return Results.Json(new { errcode = 0, errmsg = "ok" });
                }
            }
            catch (JsonException)
            {
            }
            return Results.Json(new { errcode = 1, errmsg = "not a behaviour record" });
        });

        app.MapGet("/q", () => File.Exists(switches) ? Results.Text(File.ReadAllText(switches)) : Results.NotFound());

        Console.WriteLine("server: listening on 127.0.0.1:9185");
        app.Run("http://127.0.0.1:9185");
    }
}

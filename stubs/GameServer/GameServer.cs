// Stand-in for the game's HTTP server (http://www.game-server.example/api/...), which this machine lacks:
// an in-memory server answering the game's API calls, seeded from users.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public class GameServer : IDisposable
{
    private readonly object gate = new object();
    private readonly Dictionary<int, JsonObject> users = new Dictionary<int, JsonObject>();
    private readonly Dictionary<int, int> clearedStage = new Dictionary<int, int>();
    private WebApplication app;

    public string Url { get; private set; }

    public static GameServer Start(int port = 0)
    {
        GameServer server = new GameServer();
        string path = Path.Combine(AppContext.BaseDirectory, "users.json");
        foreach (JsonNode node in JsonNode.Parse(File.ReadAllText(path)).AsArray())
        {
            JsonObject user = node.DeepClone().AsObject();
            server.users[(int)user["idx"]] = user;
            server.clearedStage[(int)user["idx"]] = 0;
        }

        WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        // The host program keeps its own Ctrl+C handling.
        builder.Services.AddSingleton<IHostLifetime, NoLifetime>();
        builder.WebHost.UseUrls("http://127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture));
        server.app = builder.Build();
        server.MapRoutes();
        server.app.StartAsync().GetAwaiter().GetResult();
        server.Url = server.app.Urls.First().TrimEnd('/');
        return server;
    }

    public void Dispose()
    {
        if (app == null)
        {
            return;
        }
        app.StopAsync().GetAwaiter().GetResult();
        ((IDisposable)app).Dispose();
        app = null;
    }

    public static void Main(string[] args)
    {
        int port = 0;
        int i = Array.IndexOf(args, "--port");
        if (i >= 0 && i + 1 < args.Length)
        {
            port = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
        }
        using (GameServer server = Start(port))
        {
            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            Console.WriteLine("Game server stand-in listening on " + server.Url);
            stop.Wait();
        }
    }

    private void MapRoutes()
    {
        Post("/api/apiUser", form =>
        {
            JsonObject answer = Reply(200, "OK");
            answer["user"] = FindUser(form, "idx").DeepClone();
            return answer;
        });

        Post("/api/apiUpgrade", form =>
        {
            JsonObject user = FindUser(form, "idx");
            int type = Int(form, "type");
            if (type < 1 || type > 10)
            {
                throw new Refusal(400, "Bad type");
            }
            string key = "shot" + type + "Level";
            int newLevel = (int)user[key] + 1;
            if (newLevel > 9)
            {
                throw new Refusal(403, "Max level");
            }
            int cost = 1000 << (newLevel - 1);
            int medal = newLevel > 5 ? 1 : 0;
            if ((int)user["cash"] < cost)
            {
                throw new Refusal(403, "Not enough cash");
            }
            if ((int)user["medal"] < medal)
            {
                throw new Refusal(403, "Not enough medal");
            }
            user["cash"] = (int)user["cash"] - cost;
            user["medal"] = (int)user["medal"] - medal;
            user[key] = newLevel;
            return Reply(200, "Upgrade complete");
        });

        Post("/api/apiItemBox", form =>
        {
            JsonObject user = FindUser(form, "idx");
            if ((int)user["itemBox"] < 1)
            {
                throw new Refusal(403, "No item box");
            }
            int amount = 1000 * Random.Shared.Next(1, 11);
            user["itemBox"] = (int)user["itemBox"] - 1;
            user["cash"] = (int)user["cash"] + amount;
            return Reply(200, "You got " + amount + " Cash");
        });

        Post("/api/apiStageClear", form =>
        {
            JsonObject user = FindUser(form, "idx");
            int idx = (int)user["idx"];
            int stage = Int(form, "stage");
            if (stage < 1)
            {
                throw new Refusal(400, "Bad stage");
            }
            int unlockReward = stage > clearedStage[idx] ? 1 : 0;
            clearedStage[idx] = Math.Max(clearedStage[idx], stage);
            user["cash"] = (int)user["cash"] + 1000 * stage;
            user["itemBox"] = (int)user["itemBox"] + unlockReward;
            JsonObject answer = Reply(200, "Stage clear");
            answer["clearReward"] = 1000 * stage;
            answer["unlockReward"] = unlockReward;
            return answer;
        });

        Post("/api/apiRank/submit", form =>
        {
            JsonObject user = FindUser(form, "idx");
            int rankScore = Int(form, "rankScore");
            if (rankScore < 0)
            {
                throw new Refusal(400, "Bad rankScore");
            }
            int best = Math.Max((int?)user["best"] ?? 0, rankScore);
            user["best"] = best;
            JsonObject answer = Reply(200, "Rank submitted");
            answer["best"] = best;
            answer["rank"] = 1 + users.Values.Count(u => ((int?)u["best"] ?? 0) > best);
            return answer;
        });

        Post("/api/apiPurchaseAndroid", form => Purchase(form, "purchaseToken"));
        Post("/api/apiPurchaseiPhone", form => Purchase(form, "receipt"));
    }

    private JsonObject Purchase(IFormCollection form, string proofField)
    {
        JsonObject user = FindUser(form, "userIdx");
        int purchaseType = Int(form, "purchaseType");
        if (purchaseType < 1 || purchaseType > 3)
        {
            throw new Refusal(400, "Bad purchaseType");
        }
        if (string.IsNullOrEmpty(form[proofField]))
        {
            throw new Refusal(400, "Missing " + proofField);
        }
        int[] boxes = { 1, 5, 10 };
        user["itemBox"] = (int)user["itemBox"] + boxes[purchaseType - 1];
        return Reply(200, "Purchase complete");
    }

    private void Post(string path, Func<IFormCollection, JsonObject> handler)
    {
        app.MapPost(path, async (HttpRequest request) =>
        {
            IFormCollection form = request.HasFormContentType ? await request.ReadFormAsync() : FormCollection.Empty;
            string json;
            lock (gate)
            {
                try
                {
                    json = handler(form).ToJsonString();
                }
                catch (Refusal refusal)
                {
                    json = Reply(refusal.Code, refusal.Message).ToJsonString();
                }
            }
            return Results.Text(json, "application/json");
        });
    }

    private JsonObject FindUser(IFormCollection form, string field)
    {
        if (!users.TryGetValue(Int(form, field), out JsonObject user))
        {
            throw new Refusal(404, "Unknown user");
        }
        return user;
    }

    private static int Int(IFormCollection form, string field)
    {
        if (!int.TryParse(form[field], NumberStyles.Integer, CultureInfo.InvariantCulture, out int value))
        {
            throw new Refusal(400, "Bad or missing " + field);
        }
        return value;
    }

    private static JsonObject Reply(int code, string message)
    {
        return new JsonObject { ["status"] = new JsonObject { ["code"] = code, ["message"] = message } };
    }

    private class Refusal : Exception
    {
        public int Code { get; }

        public Refusal(int code, string message) : base(message)
        {
            Code = code;
        }
    }

    private class NoLifetime : IHostLifetime
    {
        public Task WaitForStartAsync(CancellationToken cancellationToken) => Task.CompletedTask;

        public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
    }
}

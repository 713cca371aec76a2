// Stands in for the game's promo server (CrossPromotionState.URL game list, NetState.URL promo code
// claims, and the images named in the game list). Local only: binds 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace PromoServer
{
    public class RewardBundle { public string RewardType { get; set; } public int Quantity { get; set; } }

    public class PromoCode
    {
        public string Code { get; set; }
        public bool Daily { get; set; }          // true: once per uuid per UTC day, else once per uuid
        public string Reply { get; set; }
        public RewardBundle[] Bundles { get; set; }
    }

    public class CodeFile
    {
        public string UnknownReply { get; set; }
        public string UsedReply { get; set; }
        public PromoCode[] Codes { get; set; }
    }

    // Reply body of a claim; field names match RensaVia.NetPromo.Reward (including "gane").
    public class ClaimReply
    {
        public string Slug { get; set; }
        public string Gane { get; set; }
        public string Token { get; set; }
        public string Status { get; set; }
        public string Created { get; set; }
        public string Reply { get; set; }
        public RewardBundle[] Bundles { get; set; }
    }

    public class PromoStubServer : IDisposable
    {
        public const string GamesPath = "/api/game/";
        public const string ClaimPath = "/api/claimV2/";
        public const string ImagePrefix = "/img/";

        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower };
        public static string DefaultDataFolder => Path.Combine(AppContext.BaseDirectory, "data");

        readonly string gamesTemplate;
        readonly byte[] placeholderPng;
        readonly CodeFile codes;
        readonly HashSet<string> claimed = new HashSet<string>();
        HttpListener listener;
        Thread loop;

        public string BaseUrl { get; private set; }
        /// <summary>The address image links are written with (BaseUrl unless the clients know the service by a name).</summary>
        public string PublicUrl { get; set; }
        /// <summary>Where the paid claims are written after each new one, so they last across starts
        /// (null: in memory only).</summary>
        public string ClaimsFile { get; set; }
        /// <summary>Where each request is logged (standard output by default).</summary>
        public TextWriter Log { get; set; } = Console.Out;

        public PromoStubServer(string dataFolder = null)
        {
            dataFolder = dataFolder ?? DefaultDataFolder;
            gamesTemplate = File.ReadAllText(Path.Combine(dataFolder, "games.json"));
            placeholderPng = File.ReadAllBytes(Path.Combine(dataFolder, "placeholder.png"));
            codes = JsonSerializer.Deserialize<CodeFile>(File.ReadAllText(Path.Combine(dataFolder, "codes.json")), Json);
        }

        /// <summary>Takes back the claims paid before, from ClaimsFile.</summary>
        public void LoadClaims()
        {
            if (File.Exists(ClaimsFile)) claimed.UnionWith(JsonSerializer.Deserialize<string[]>(File.ReadAllText(ClaimsFile)));
        }

        /// <summary>Starts listening on 127.0.0.1; port 0 picks a free port. Returns the port.</summary>
        public int Start(int port = 0)
        {
            if (listener != null) throw new InvalidOperationException("already started");
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseUrl = "http://127.0.0.1:" + port;
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            loop = new Thread(Run) { IsBackground = true, Name = "PromoStubServer" };
            loop.Start();
            return port;
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Close();
            loop.Join();
            listener = null;
        }

        public void Dispose() => Stop();

        void Run()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }   // listener closed
                try { Handle(ctx); }
                catch (Exception e) { Log.WriteLine("[promo] error: " + e.Message); TrySend(ctx, 500, "text/plain", "error"); }
                finally { try { ctx.Response.Close(); } catch (Exception) { } }
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            string path = req.Url.AbsolutePath;
            if (!path.EndsWith("/") && !path.StartsWith(ImagePrefix)) path += "/";

            if (path == GamesPath && req.HttpMethod == "GET")
            {
                Send(ctx, 200, "application/json", gamesTemplate.Replace("{base}", PublicUrl ?? BaseUrl));
            }
            else if (path.StartsWith(ImagePrefix) && req.HttpMethod == "GET")
            {
                Send(ctx, 200, "image/png", placeholderPng);
            }
            else if (path == ClaimPath && req.HttpMethod == "POST")
            {
                string body;
                using (var r = new StreamReader(req.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                var form = System.Web.HttpUtility.ParseQueryString(body);
                var reply = Claim(form["uuid"] ?? "", form["reward"] ?? "");
                Log.WriteLine($"[promo] claim uuid={form["uuid"]} reward={form["reward"]} -> {reply.Status}");
                Send(ctx, 200, "application/json", JsonSerializer.Serialize(reply, Json));
            }
            else
            {
                Send(ctx, 404, "text/plain", "not found");
            }
            Log.WriteLine($"[promo] {req.HttpMethod} {req.Url.PathAndQuery} -> {ctx.Response.StatusCode}");
        }

        /// <summary>Pays a known code once per uuid (per day for daily codes); refusals carry no bundles.</summary>
        public ClaimReply Claim(string uuid, string reward)
        {
            string key = reward.ToLowerInvariant().Replace(" ", "");   // same as NetState.SlugKey
            var reply = new ClaimReply
            {
                Slug = key, Gane = "", Token = "", Created = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                Status = "invalid", Reply = codes.UnknownReply, Bundles = new RewardBundle[0],
            };
            var code = Array.Find(codes.Codes, c => c.Code == key);
            if (code == null) return reply;
            string claimKey = uuid + "\n" + key + (code.Daily ? "\n" + DateTime.UtcNow.ToString("yyyy-MM-dd") : "");
            lock (claimed)
            {
                if (!claimed.Add(claimKey)) { reply.Status = "used"; reply.Reply = codes.UsedReply; return reply; }
                if (ClaimsFile != null) File.WriteAllText(ClaimsFile, JsonSerializer.Serialize(claimed));
            }
            reply.Status = "ok";
            reply.Token = Guid.NewGuid().ToString("N");
            reply.Reply = code.Reply;
            reply.Bundles = code.Bundles;
            return reply;
        }

        static void Send(HttpListenerContext ctx, int status, string type, string text) => Send(ctx, status, type, Encoding.UTF8.GetBytes(text));

        static void Send(HttpListenerContext ctx, int status, string type, byte[] body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
        }

        static void TrySend(HttpListenerContext ctx, int status, string type, string text)
        {
            try { Send(ctx, status, type, text); } catch (Exception) { }
        }
    }
}

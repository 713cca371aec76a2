// Stands in for the game's promo server as a runnable program (see PromoStubServer.cs for the logic).
//
// Run:   dotnet run --project stubs/PromoServer -- --port 5555 [--data DIR]
//        (--port 0 or no --port picks a free port; --data defaults to the data/ folder copied next
//        to the built program). Prints "PromoServer listening on http://127.0.0.1:PORT" and runs
//        until stdin closes or Ctrl-C. Binds 127.0.0.1 only.
//
// Paths (the game's https://promo-service.example base maps to the printed base URL):
//   GET  /api/game/      games.json with every "{base}" replaced by the base URL (or PublicUrl) (CrossPromotionState.URL)
//   GET  /img/<any>      data/placeholder.png, a blank 4x4 PNG                     (image fields of the list)
//   POST /api/claimV2/   form uuid=..&reward=..  ->  JSON Reward, always HTTP 200  (NetState.URL)
//        {"slug","gane","token","status":"ok|used|invalid","created","reply","bundles":[{"reward_type","quantity"}]}
//        refusals (unknown code, or same uuid again) have "bundles": [] and the refusal text in "reply".
//   anything else       404, logged.
//
// Library API (namespace PromoServer):
//   new PromoStubServer(string dataFolder = null)   // null = PromoStubServer.DefaultDataFolder
//   int Start(int port = 0); void Stop(); void Dispose(); string BaseUrl { get; }
//   ClaimReply Claim(string uuid, string reward);   // same logic as the HTTP claim, no network
//   string ClaimsFile; void LoadClaims();           // paid claims written there, and taken back from it
//   static byte[] PlaceholderPng; consts GamesPath, ClaimPath, ImagePrefix
using System;
using System.Threading;

namespace PromoServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 0;
            string data = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--data") data = args[i + 1];
                else { Console.Error.WriteLine("usage: PromoServer [--port N] [--data DIR]"); return 2; }
            }
            if (args.Length % 2 != 0) { Console.Error.WriteLine("usage: PromoServer [--port N] [--data DIR]"); return 2; }

            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            var server = new PromoStubServer(data);
            server.Start(port);
            Console.WriteLine("PromoServer listening on " + server.BaseUrl);
            new Thread(() => { while (Console.In.ReadLine() != null) { } done.Set(); }) { IsBackground = true }.Start();
            done.Wait();
            server.Stop();
            return 0;
        }
    }
}

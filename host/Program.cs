// The start: dotnet run --project host -- [--prefs FILE] [--share DIR] [--promo auto|off|HOST:PORT] [--log] [--prompt]
// Reads one command a line from standard input (see README) and prints what each shows.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string prefs = null, share = null, promo = "auto";
            bool log = false, prompt = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--prefs": prefs = args[++i]; break;
                    case "--share": share = args[++i]; break;
                    case "--promo": promo = args[++i]; break;
                    case "--log": log = true; break;
                    case "--prompt": prompt = true; break;
                    default:
                        Console.Error.WriteLine("usage: Host [--prefs FILE] [--share DIR] [--promo auto|off|HOST:PORT] [--log] [--prompt]");
                        return 2;
                }
            }
            Debug.Output = log ? Console.Error : TextWriter.Null;

            // A save keeps the device clock and the promo service's paid claims beside it.
            bool saved = prefs != null && File.Exists(prefs);
            string clock = prefs + ".clock";
            if (saved && File.Exists(clock)) UnbiasedTime.Resume(DateTime.Parse(File.ReadAllText(clock), null, DateTimeStyles.RoundtripKind));

            PromoServer.PromoStubServer server = null;
            if (promo == "auto")
            {
                // Image links name the service as the game does, so a cached game list stays good.
                server = new PromoServer.PromoStubServer
                {
                    Log = Debug.Output, PublicUrl = "https://promo-service.example", ClaimsFile = prefs == null ? null : prefs + ".claims",
                };
                if (saved) server.LoadClaims();
                promo = "127.0.0.1:" + server.Start(0);
            }
            // The promo service's host name is mapped onto this machine; nothing else leaves it.
            if (promo != "off") WWW.HostMap["promo-service.example"] = promo;

            var host = new GameHost(prefs, share);
            string line;
            while (!host.Quit)
            {
                // A prompt tells a program at the other end that the last command is done.
                if (prompt) { Console.Write("> "); Console.Out.Flush(); }
                if ((line = Console.ReadLine()) == null) break;
                string output = host.Do(line);
                if (output.Length > 0) Console.WriteLine(output);
            }
            if (server != null) server.Stop();
            // The device clock goes on from here at the next start.
            if (prefs != null && File.Exists(prefs)) File.WriteAllText(clock, UnbiasedTime.Instance.Now().ToString("o"));
            return 0;
        }
    }
}

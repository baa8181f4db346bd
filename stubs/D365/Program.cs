// Stand-in for the Dynamics 365 server and the Azure AD sign-in the app talks to: see Server.cs.
using System;
using System.Linq;
using Microsoft.Extensions.Hosting;

namespace D365
{
    public static class Program
    {
        /// <summary>
        /// Starts the server on the address after --urls (default https://localhost:44365) and waits until it is stopped.
        /// </summary>
        public static void Main(string[] args)
        {
            var at = Array.IndexOf(args, "--urls");
            var url = at >= 0 && at + 1 < args.Length ? args[at + 1] : "https://localhost:44365";
            var app = Server.Start(url);
            Console.WriteLine($"D365 stand-in listening on {string.Join(", ", app.Urls)}");
            app.WaitForShutdown();
        }
    }
}

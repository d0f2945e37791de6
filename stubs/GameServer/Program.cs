// Stand-in for the game's REST and socket server and the Photon room relay: starts them on 127.0.0.1 only.
using System;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GameServer
{
    public static class Program
    {
        public const int DefaultPort = 5080;

        public static void Main()
        {
            int port = DefaultPort;
            string portText = Environment.GetEnvironmentVariable("CARROM_SERVER_PORT");
            if (!string.IsNullOrEmpty(portText) && (!int.TryParse(portText, out port) || port <= 0 || port > 65535))
            {
                Console.Error.WriteLine("CARROM_SERVER_PORT is not a port: " + portText);
                Environment.Exit(2);
            }

            Start(port).WaitForShutdown();
        }

        /// <summary>
        /// Starts the REST and socket server on 127.0.0.1 at the port. The players are read from
        /// CARROM_SERVER_DATA (default ~/.carrom-server/players.json) and written back when it stops.
        /// </summary>
        public static WebApplication Start(int port)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                ContentRootPath = AppContext.BaseDirectory
            });
            // Only this address is ever bound; Kestrel ignores (and would warn about) ASPNETCORE_URLS.
            builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, port));
            builder.Logging.ClearProviders();
            builder.Logging.AddSimpleConsole(o => o.SingleLine = true);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Logging.AddFilter("Microsoft.AspNetCore.Server.Kestrel", LogLevel.Error);

            WebApplication app = builder.Build();
            string dataFile = Environment.GetEnvironmentVariable("CARROM_SERVER_DATA")
                ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".carrom-server", "players.json");
            PlayerStore store = new PlayerStore();
            store.Load(dataFile);
            app.Lifetime.ApplicationStopping.Register(() => store.Save(dataFile));
            SocketServer sockets = new SocketServer(store);

            app.UseWebSockets(new WebSocketOptions { KeepAliveInterval = TimeSpan.Zero });
            RestApi.Map(app, store, System.IO.Path.Combine(AppContext.BaseDirectory, "rooms.json"));
            sockets.Map(app);
            new PhotonRelay().Map(app);

            app.Lifetime.ApplicationStarted.Register(() =>
            {
                Console.WriteLine("GameServer listening on http://127.0.0.1:" + port);
                Console.Out.Flush();
            });
            app.Start();
            return app;
        }
    }
}

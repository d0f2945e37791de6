// Stand-in for the game's REST and socket server: starts both on 127.0.0.1 only.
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

        public static void Main(string[] args)
        {
            int port = DefaultPort;
            string portText = Environment.GetEnvironmentVariable("CARROM_SERVER_PORT");
            if (!string.IsNullOrEmpty(portText) && (!int.TryParse(portText, out port) || port <= 0 || port > 65535))
            {
                Console.Error.WriteLine("CARROM_SERVER_PORT is not a port: " + portText);
                Environment.Exit(2);
            }

            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                Args = args,
                ContentRootPath = AppContext.BaseDirectory
            });
            // Only this address is ever bound; Kestrel ignores (and would warn about) ASPNETCORE_URLS.
            builder.WebHost.ConfigureKestrel(options => options.Listen(IPAddress.Loopback, port));
            builder.Logging.ClearProviders();
            builder.Logging.AddSimpleConsole(o => o.SingleLine = true);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Logging.AddFilter("Microsoft.AspNetCore.Server.Kestrel", LogLevel.Error);

            WebApplication app = builder.Build();
            PlayerStore store = new PlayerStore();
            SocketServer sockets = new SocketServer(store);

            app.UseWebSockets(new WebSocketOptions { KeepAliveInterval = TimeSpan.Zero });
            RestApi.Map(app, store, System.IO.Path.Combine(AppContext.BaseDirectory, "rooms.json"));
            sockets.Map(app);

            app.Lifetime.ApplicationStarted.Register(() =>
            {
                Console.WriteLine("GameServer listening on http://127.0.0.1:" + port);
                Console.Out.Flush();
            });
            app.Run();
        }
    }
}

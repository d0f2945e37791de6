using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Carrom.Tests
{
    /// <summary>
    /// Boots the game as the host does, from a fresh PlayerPrefs folder and a fresh scene, against
    /// the game server stand-in started once on a free port of 127.0.0.1.
    /// </summary>
    public static class Game
    {
        public static readonly int ServerPort = FreePort();

        static Game()
        {
            Environment.SetEnvironmentVariable("CARROM_SERVER_DATA", Path.Combine(NewFolder(), "players.json"));
            Environment.SetEnvironmentVariable("CARROM_SERVER_PORT", ServerPort.ToString());
            GameServer.Program.Start(ServerPort);
        }

        /// <summary>Boots with the PlayerPrefs of dataPath (a new folder when null) and returns the folder.</summary>
        public static string Boot(string dataPath = null)
        {
            dataPath = dataPath ?? NewFolder();
            Player.Host.Boot(dataPath);
            return dataPath;
        }

        /// <summary>Boots, logs in as a new guest and plays through the tutorial to the main view.</summary>
        public static string SignInAsGuest()
        {
            string dataPath = Boot();
            Tap("LoginView.OnGuest");
            Tap("SlingShotTutorial_Manager.PlayGame");
            return dataPath;
        }

        /// <summary>Boots and logs in with this stand-in Facebook identity (id, name, friends), to the main view.</summary>
        public static void SignInWithFacebook(string[] facebook)
        {
            Boot();
            Environment.SetEnvironmentVariable("CARROM_FB_ID", facebook[0]);
            Environment.SetEnvironmentVariable("CARROM_FB_NAME", facebook[1]);
            Environment.SetEnvironmentVariable("CARROM_FB_FRIENDS", facebook[2]);
            try
            {
                Tap("LoginView.OnFB");
                Tap("SlingShotTutorial_Manager.PlayGame");
            }
            finally
            {
                Environment.SetEnvironmentVariable("CARROM_FB_ID", null);
                Environment.SetEnvironmentVariable("CARROM_FB_NAME", null);
                Environment.SetEnvironmentVariable("CARROM_FB_FRIENDS", null);
            }
        }

        /// <summary>Boots with these PlayerPrefs already stored, as a phone that ran the game before.</summary>
        public static string BootWithPrefs(string prefsJson)
        {
            string dataPath = NewFolder();
            File.WriteAllText(Path.Combine(dataPath, "PlayerPrefs.json"), prefsJson);
            return Boot(dataPath);
        }

        /// <summary>Boots pointed at a port where no server listens.</summary>
        public static void BootWithoutServer()
        {
            Environment.SetEnvironmentVariable("CARROM_SERVER_PORT", FreePort().ToString());
            try
            {
                Boot();
            }
            finally
            {
                Environment.SetEnvironmentVariable("CARROM_SERVER_PORT", ServerPort.ToString());
            }
        }

        public static T Find<T>() where T : UnityEngine.Object => Resources.FindObjectsOfTypeAll<T>().FirstOrDefault();

        public static bool IsShown<T>() where T : Component => Find<T>() is T c && c.gameObject.activeInHierarchy;

        public static void Tap(string line) => Player.Host.Deliver(line);

        private static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "carrom-test-" + Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}

using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Carrom.Tests
{
    /// <summary>Boots the game as the host does, from a fresh PlayerPrefs folder and a fresh scene.</summary>
    public static class Game
    {
        public static void Boot()
        {
            string data = Path.Combine(Path.GetTempPath(), "carrom-test-" + Path.GetRandomFileName());
            Player.Host.Boot(data);
        }

        public static T Find<T>() where T : Object => Resources.FindObjectsOfTypeAll<T>().FirstOrDefault();

        public static void Tap(string line) => Player.Host.Deliver(line);
    }
}

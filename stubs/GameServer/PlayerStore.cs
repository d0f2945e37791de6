// Stand-in for the game's REST and socket server: the players, kept in memory and in a file between
// runs, and who is online.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class PlayerStore
    {
        public const int StatusOnline = 0;
        public const int StatusPlaying = 1;
        public const int StatusOffline = 2;

        /// <summary>What every answer is written with: plain quotes and letters, not \u escapes.</summary>
        public static readonly JsonSerializerOptions JsonOut = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private readonly object gate = new object();
        private readonly List<JsonObject> players = new List<JsonObject>();
        private readonly Dictionary<string, int> statusByFacebookId = new Dictionary<string, int>();

        public object Gate
        {
            get { return gate; }
        }

        public void Load(string file)
        {
            if (!File.Exists(file))
            {
                return;
            }
            lock (gate)
            {
                foreach (JsonNode player in JsonNode.Parse(File.ReadAllText(file)).AsArray())
                {
                    players.Add(player.DeepClone().AsObject());
                }
            }
        }

        public void Save(string file)
        {
            lock (gate)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
                File.WriteAllText(file, new JsonArray(players.ConvertAll(p => (JsonNode)p.DeepClone()).ToArray()).ToJsonString(JsonOut));
            }
        }

        public static string NewId()
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(12)).ToLowerInvariant();
        }

        /// <summary>A new record with the defaults; the caller holds Gate.</summary>
        public JsonObject Create(string deviceId, string facebookId, string playerName, string imageURL, string data)
        {
            JsonObject player = new JsonObject
            {
                ["_id"] = NewId(),
                ["facebookId"] = facebookId ?? "",
                ["deviceId"] = deviceId ?? "",
                ["playerName"] = playerName ?? "",
                ["imageURL"] = imageURL ?? "",
                ["data"] = data ?? "",
                ["xp"] = new JsonObject { ["level"] = 1, ["max"] = 100, ["current_xp"] = 0 },
                ["coins"] = 1000,
                ["notes"] = 0
            };
            players.Add(player);
            return player;
        }

        public JsonObject FindById(string id)
        {
            return players.Find(p => Text(p, "_id") == id);
        }

        public JsonObject FindByFacebookId(string facebookId)
        {
            if (string.IsNullOrEmpty(facebookId))
            {
                return null;
            }
            return players.Find(p => Text(p, "facebookId") == facebookId);
        }

        /// <summary>The guest of a device: its player that has no facebookId.</summary>
        public JsonObject FindGuest(string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId))
            {
                return null;
            }
            return players.Find(p => Text(p, "deviceId") == deviceId && Text(p, "facebookId") == "");
        }

        public int GetStatus(string facebookId)
        {
            lock (gate)
            {
                int status;
                return facebookId != null && statusByFacebookId.TryGetValue(facebookId, out status) ? status : StatusOffline;
            }
        }

        public void SetStatus(string facebookId, int status)
        {
            if (string.IsNullOrEmpty(facebookId))
            {
                return;
            }
            lock (gate)
            {
                statusByFacebookId[facebookId] = status;
            }
        }

        /// <summary>The entry friendsStatus and onFriendStatusChanged send for one player.</summary>
        public JsonObject FriendEntry(string facebookId)
        {
            lock (gate)
            {
                JsonObject player = FindByFacebookId(facebookId);
                return new JsonObject
                {
                    ["playerName"] = player == null ? "" : Text(player, "playerName"),
                    ["imageURL"] = player == null ? "" : Text(player, "imageURL"),
                    ["level"] = player == null ? 1 : Level(player),
                    ["_id"] = player == null ? "" : Text(player, "_id"),
                    ["facebookId"] = facebookId ?? "",
                    ["data"] = player == null ? "" : Text(player, "data"),
                    ["status"] = GetStatus(facebookId)
                };
            }
        }

        public List<JsonObject> FriendEntries(IEnumerable<string> facebookIds)
        {
            List<JsonObject> entries = new List<JsonObject>();
            HashSet<string> seen = new HashSet<string>();
            foreach (string id in facebookIds)
            {
                bool known;
                lock (gate)
                {
                    known = FindByFacebookId(id) != null;
                }
                if (known && seen.Add(id))
                {
                    entries.Add(FriendEntry(id));
                }
            }
            return entries;
        }

        public static string Text(JsonObject obj, string name)
        {
            JsonNode node = obj[name];
            if (node == null)
            {
                return "";
            }
            JsonValue value = node as JsonValue;
            string s;
            if (value != null && value.TryGetValue(out s))
            {
                return s;
            }
            return node.ToJsonString(JsonOut);
        }

        private static int Level(JsonObject player)
        {
            JsonObject xp = player["xp"] as JsonObject;
            int level;
            if (xp != null && xp["level"] is JsonValue v && v.TryGetValue(out level))
            {
                return level;
            }
            return 1;
        }
    }
}

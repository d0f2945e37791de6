// Stand-in for the Photon cloud (a game's server): a room relay at /photon over a WebSocket. Clients join
// or create rooms of two by name, or join a random open one that matches their properties; the room's
// players get actor numbers in order of joining; an RPC goes to the room's other clients, or to all.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    public class PhotonRelay
    {
        private class Client
        {
            public WebSocket Ws;
            public Room Room;
            public int Actor;
            public JsonObject Player;
            public readonly SemaphoreSlim SendLock = new SemaphoreSlim(1, 1);
        }

        private class Room
        {
            public string Name;
            public bool IsVisible;
            public int MaxPlayers;
            public JsonObject Properties;
            public int NextActor = 1;
            public readonly List<Client> Clients = new List<Client>();
        }

        private readonly object gate = new object();
        private readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();

        public void Map(WebApplication app)
        {
            app.Map("/photon", async ctx =>
            {
                if (!ctx.WebSockets.IsWebSocketRequest)
                {
                    ctx.Response.StatusCode = 400;
                    return;
                }
                // Pinged every second; a client that has not answered for three seconds is dropped, as Photon drops one that stops answering.
                using WebSocket ws = await ctx.WebSockets.AcceptWebSocketAsync(new WebSocketAcceptContext { KeepAliveInterval = TimeSpan.FromSeconds(1), KeepAliveTimeout = TimeSpan.FromSeconds(3) });
                Client client = new Client { Ws = ws };
                try
                {
                    string text;
                    while ((text = await ReceiveAsync(ws)) != null)
                    {
                        await HandleAsync(client, JsonNode.Parse(text).AsObject());
                    }
                }
                catch (WebSocketException)
                {
                }
                finally
                {
                    await LeaveAsync(client);
                }
            });
        }

        private async Task HandleAsync(Client client, JsonObject message)
        {
            string op = (string)message["op"];
            if (op == "join")
            {
                await JoinAsync(client, message);
            }
            else if (op == "leave")
            {
                await LeaveAsync(client);
                await SendAsync(client, new JsonObject { ["op"] = "leftRoom" });
            }
            else if (op == "rpc" && client.Room != null)
            {
                string target = (string)message["target"];
                message["sender"] = client.Actor;
                List<Client> receivers;
                lock (gate)
                {
                    receivers = client.Room.Clients.Where(c => target == "AllViaServer" || c != client).ToList();
                }
                foreach (Client receiver in receivers)
                {
                    await SendAsync(receiver, message);
                }
            }
        }

        /// <summary>
        /// Joins the named room (creating it when asked), or a random visible room with room to
        /// spare whose properties include the expected ones.
        /// </summary>
        private async Task JoinAsync(Client client, JsonObject message)
        {
            string name = (string)message["room"];
            bool create = (bool?)message["create"] ?? false;
            JsonObject expected = message["expected"] as JsonObject ?? new JsonObject();
            Room room;
            string error = null;
            List<Client> others;
            lock (gate)
            {
                if (name == null)
                {
                    room = rooms.Values.FirstOrDefault(r => r.IsVisible && r.Clients.Count < r.MaxPlayers
                        && expected.All(p => r.Properties[p.Key]?.ToJsonString() == p.Value?.ToJsonString()));
                    error = room == null ? "No match found" : null;
                }
                else if (rooms.TryGetValue(name, out room))
                {
                    error = create ? "A game with this name already exists" : room.Clients.Count >= room.MaxPlayers ? "Game full" : null;
                }
                else if (create)
                {
                    room = new Room
                    {
                        Name = name,
                        IsVisible = (bool?)message["visible"] ?? true,
                        MaxPlayers = (int?)message["max"] ?? 2,
                        Properties = (message["properties"] as JsonObject)?.DeepClone().AsObject() ?? new JsonObject()
                    };
                    rooms[name] = room;
                }
                else
                {
                    error = "Game does not exist";
                }
                if (error == null)
                {
                    client.Room = room;
                    client.Actor = room.NextActor++;
                    client.Player = new JsonObject
                    {
                        ["actor"] = client.Actor,
                        ["nick"] = message["nick"]?.DeepClone(),
                        ["properties"] = message["player"]?.DeepClone()
                    };
                    room.Clients.Add(client);
                }
                others = error == null ? room.Clients.Where(c => c != client).ToList() : new List<Client>();
            }
            if (error != null)
            {
                await SendAsync(client, new JsonObject { ["op"] = "joinFailed", ["message"] = error });
                return;
            }
            JsonArray players;
            lock (gate)
            {
                players = new JsonArray(room.Clients.Select(c => (JsonNode)c.Player.DeepClone()).ToArray());
            }
            await SendAsync(client, new JsonObject
            {
                ["op"] = "joined",
                ["room"] = room.Name,
                ["actor"] = client.Actor,
                ["max"] = room.MaxPlayers,
                ["players"] = players
            });
            foreach (Client other in others)
            {
                await SendAsync(other, new JsonObject { ["op"] = "entered", ["player"] = client.Player.DeepClone() });
            }
        }

        private async Task LeaveAsync(Client client)
        {
            List<Client> others;
            lock (gate)
            {
                Room room = client.Room;
                if (room == null)
                {
                    return;
                }
                room.Clients.Remove(client);
                client.Room = null;
                if (room.Clients.Count == 0)
                {
                    rooms.Remove(room.Name);
                }
                others = room.Clients.ToList();
            }
            foreach (Client other in others)
            {
                await SendAsync(other, new JsonObject { ["op"] = "left", ["actor"] = client.Actor });
            }
        }

        private static async Task SendAsync(Client client, JsonObject message)
        {
            await client.SendLock.WaitAsync();
            try
            {
                if (client.Ws.State == WebSocketState.Open)
                {
                    await client.Ws.SendAsync(Encoding.UTF8.GetBytes(message.ToJsonString(PlayerStore.JsonOut)), WebSocketMessageType.Text, true, CancellationToken.None);
                }
            }
            catch (WebSocketException)
            {
                // A client that went away meanwhile; its own loop cleans up.
            }
            finally
            {
                client.SendLock.Release();
            }
        }

        private static async Task<string> ReceiveAsync(WebSocket ws)
        {
            byte[] buffer = new byte[8192];
            using MemoryStream text = new MemoryStream();
            while (true)
            {
                WebSocketReceiveResult result = await ws.ReceiveAsync(buffer, CancellationToken.None);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    return null;
                }
                text.Write(buffer, 0, result.Count);
                if (result.EndOfMessage)
                {
                    return Encoding.UTF8.GetString(text.ToArray());
                }
            }
        }
    }
}

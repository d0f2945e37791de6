// Stand-in for the game's REST and socket server: socket.io (v5 protocol over Engine.IO v4, WebSocket only) at /socket.io/:
// friend status, challenges between friends, private rooms by a 6-digit code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    /// <summary>
    /// Each accepted WebSocket gets a SocketConnection whose sends go out one at a time under a
    /// semaphore. SocketServer runs the Engine.IO handshake, a ping loop and a receive loop for
    /// each connection. It parses socket.io event packets and hands them, by event name, to the
    /// handlers registered in its constructor. Sockets that sent addUser are indexed by facebookId
    /// under one lock, which also guards the private rooms. Status changes are written to the
    /// PlayerStore and pushed to friends on either side of a friendship.
    /// </summary>
    public class SocketConnection
    {
        public readonly string Sid = PlayerStore.NewId();
        public readonly string SocketId = PlayerStore.NewId();
        public readonly WebSocket Ws;
        public string FacebookId;
        public HashSet<string> FriendIds = new HashSet<string>();
        public DateTime LastPong = DateTime.UtcNow;
        private readonly SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);

        public SocketConnection(WebSocket ws)
        {
            Ws = ws;
        }

        public async Task SendAsync(string text)
        {
            await sendLock.WaitAsync();
            try
            {
                if (Ws.State == WebSocketState.Open)
                {
                    await Ws.SendAsync(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Text, true, CancellationToken.None);
                }
            }
            catch (Exception)
            {
                // A socket that went away meanwhile; its receive loop cleans up.
            }
            finally
            {
                sendLock.Release();
            }
        }

        /// <summary>Sends the socket.io event 42["name",data].</summary>
        public Task EmitAsync(string name, JsonNode data)
        {
            JsonArray packet = new JsonArray(JsonValue.Create(name));
            if (data != null)
            {
                packet.Add(data.DeepClone());
            }
            return SendAsync("42" + packet.ToJsonString(PlayerStore.JsonOut));
        }
    }

    public class SocketServer
    {
        public const int PingInterval = 25000;
        public const int PingTimeout = 20000;
        public const int MaxPayload = 1000000;

        private readonly PlayerStore store;
        private readonly object gate = new object();
        private readonly Dictionary<string, SocketConnection> byFacebookId = new Dictionary<string, SocketConnection>();
        private readonly Dictionary<string, Func<SocketConnection, JsonNode, Task>> handlers = new Dictionary<string, Func<SocketConnection, JsonNode, Task>>();
        /// <summary>Private rooms by their 6-digit code: the creator's socket and what the joiner is shown.</summary>
        private readonly Dictionary<string, (SocketConnection creator, JsonObject room)> privateRooms = new Dictionary<string, (SocketConnection, JsonObject)>();
        private readonly Random codes = new Random();

        public SocketServer(PlayerStore store)
        {
            this.store = store;
            On("addUser", OnAddUser);
            On("removeUser", (conn, data) => GoOffline(conn));
            // The client's Socket_OnSetFirebaseToken is never registered with socket.On, so nothing is answered.
            On("setFirebaseToken", (conn, data) => Task.CompletedTask);
            On("gameStart", (conn, data) => SetStatus(conn, PlayerStore.StatusPlaying));
            On("gameComplete", (conn, data) => SetStatus(conn, PlayerStore.StatusOnline));
            On("sendChallenge", OnSendChallenge);
            On("manageChallenge", OnManageChallenge);
            On("createPrivateRoom", OnCreatePrivateRoom);
            On("getPrivateRoom", OnGetPrivateRoom);
            On("joinPrivateRoom", OnJoinPrivateRoom);
            On("notifyToFriend", OnNotifyToFriend);
        }

        /// <summary>Adds (or replaces) the handler of a client event.</summary>
        public void On(string name, Func<SocketConnection, JsonNode, Task> handler)
        {
            handlers[name] = handler;
        }

        /// <summary>The socket registered by addUser for that facebookId, or null.</summary>
        public SocketConnection Find(string facebookId)
        {
            lock (gate)
            {
                SocketConnection conn;
                return facebookId != null && byFacebookId.TryGetValue(facebookId, out conn) ? conn : null;
            }
        }

        public void Map(WebApplication app)
        {
            app.Map("/socket.io/", HandleAsync);
        }

        private async Task HandleAsync(HttpContext ctx)
        {
            if (ctx.Request.Query["EIO"] != "4")
            {
                await Refuse(ctx, 5, "Unsupported protocol version");
                return;
            }
            if (ctx.Request.Query["transport"] != "websocket" || !ctx.WebSockets.IsWebSocketRequest)
            {
                await Refuse(ctx, 0, "Transport unknown");
                return;
            }
            using WebSocket ws = await ctx.WebSockets.AcceptWebSocketAsync();
            SocketConnection conn = new SocketConnection(ws);
            JsonObject open = new JsonObject
            {
                ["sid"] = conn.Sid,
                ["upgrades"] = new JsonArray(),
                ["pingInterval"] = PingInterval,
                ["pingTimeout"] = PingTimeout,
                ["maxPayload"] = MaxPayload
            };
            await conn.SendAsync("0" + open.ToJsonString(PlayerStore.JsonOut));
            using CancellationTokenSource stop = new CancellationTokenSource();
            Task pinger = PingLoop(conn, stop.Token);
            try
            {
                await ReceiveLoop(conn);
            }
            finally
            {
                stop.Cancel();
                await GoOffline(conn);
                try
                {
                    await pinger;
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        private static Task Refuse(HttpContext ctx, int code, string message)
        {
            ctx.Response.StatusCode = 400;
            ctx.Response.ContentType = "application/json";
            return ctx.Response.WriteAsync(new JsonObject { ["code"] = code, ["message"] = message }.ToJsonString(PlayerStore.JsonOut));
        }

        private static async Task PingLoop(SocketConnection conn, CancellationToken token)
        {
            while (conn.Ws.State == WebSocketState.Open)
            {
                await Task.Delay(PingInterval, token);
                // Engine.IO closes a connection when no pong arrives within pingTimeout of a ping.
                // Here the age of the last pong is only checked when the next ping is due. With
                // 25000 and 20000, a pong missed after the ping at 50 s is caught at 75 s (75 - 25
                // > 45) rather than at 70 s.
                if ((DateTime.UtcNow - conn.LastPong).TotalMilliseconds > PingInterval + PingTimeout)
                {
                    conn.Ws.Abort();
                    return;
                }
                await conn.SendAsync("2");
            }
        }

        private async Task ReceiveLoop(SocketConnection conn)
        {
            byte[] buffer = new byte[8192];
            MemoryStream message = new MemoryStream();
            while (conn.Ws.State == WebSocketState.Open)
            {
                WebSocketReceiveResult result;
                try
                {
                    result = await conn.Ws.ReceiveAsync(buffer, CancellationToken.None);
                }
                catch (Exception)
                {
                    return;
                }
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    await conn.Ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                    return;
                }
                message.Write(buffer, 0, result.Count);
                if (message.Length > MaxPayload)
                {
                    conn.Ws.Abort();
                    return;
                }
                if (result.EndOfMessage)
                {
                    string text = Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length);
                    message.SetLength(0);
                    if (result.MessageType == WebSocketMessageType.Text && text.Length > 0 && !await HandleEnginePacket(conn, text))
                    {
                        await conn.Ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        return;
                    }
                }
            }
        }

        /// <summary>One Engine.IO packet; false ends the connection.</summary>
        private async Task<bool> HandleEnginePacket(SocketConnection conn, string text)
        {
            switch (text[0])
            {
                case '1':
                    return false;
                case '2':
                    await conn.SendAsync("3" + text.Substring(1));
                    return true;
                case '3':
                    conn.LastPong = DateTime.UtcNow;
                    return true;
                case '4':
                    return await HandleSocketPacket(conn, text.Substring(1));
                default:
                    return true;
            }
        }

        /// <summary>One socket.io packet: type, optional "/nsp,", optional ack id, JSON.</summary>
        private async Task<bool> HandleSocketPacket(SocketConnection conn, string text)
        {
            if (text.Length == 0)
            {
                return true;
            }
            char type = text[0];
            int i = 1;
            string nsp = "/";
            if (i < text.Length && text[i] == '/')
            {
                int comma = text.IndexOf(',', i);
                nsp = comma < 0 ? text.Substring(i) : text.Substring(i, comma - i);
                i = comma < 0 ? text.Length : comma + 1;
            }
            int ackStart = i;
            while (i < text.Length && char.IsDigit(text[i]))
            {
                i++;
            }
            string ackId = text.Substring(ackStart, i - ackStart);
            string json = text.Substring(i);
            string prefix = nsp == "/" ? "" : nsp + ",";

            switch (type)
            {
                case '0':
                    if (nsp != "/")
                    {
                        await conn.SendAsync("44" + prefix + new JsonObject { ["message"] = "Invalid namespace" }.ToJsonString(PlayerStore.JsonOut));
                        return true;
                    }
                    await conn.SendAsync("40" + new JsonObject { ["sid"] = conn.SocketId }.ToJsonString(PlayerStore.JsonOut));
                    return true;
                case '1':
                    await GoOffline(conn);
                    return true;
                case '2':
                    JsonArray args = Parse(json) as JsonArray;
                    if (args == null || args.Count == 0 || args[0] is not JsonValue)
                    {
                        return true;
                    }
                    string name = args[0].ToString();
                    JsonNode data = args.Count > 1 ? Unwrap(args[1]) : null;
                    Func<SocketConnection, JsonNode, Task> handler;
                    if (handlers.TryGetValue(name, out handler))
                    {
                        try
                        {
                            await handler(conn, data);
                        }
                        catch (Exception e)
                        {
                            Console.Error.WriteLine("GameServer: event " + name + " failed: " + e.Message);
                        }
                    }
                    if (ackId != "")
                    {
                        // In socket.io, an acknowledgement carries whatever arguments the server's
                        // listener passes back, and none is sent without a listener. This one
                        // always answers with an empty list, whatever the handler did and even for
                        // an event name with no handler.
                        await conn.SendAsync("43" + prefix + ackId + "[]");
                    }
                    return true;
                // Binary events and binary acks (types 5 and 6) end up here and are dropped, and
                // binary frames never reach this parser. socket.io would rebuild their attachments
                // and run the handler.
                default:
                    return true;
            }
        }

        private static JsonNode Parse(string json)
        {
            try
            {
                return JsonNode.Parse(json);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>Data sent as a JSON string holding an object is taken as that object.</summary>
        private static JsonNode Unwrap(JsonNode data)
        {
            if (data is JsonValue v && v.TryGetValue(out string s) && s.TrimStart().StartsWith("{"))
            {
                JsonNode inner = Parse(s);
                if (inner != null)
                {
                    return inner;
                }
            }
            return data;
        }

        private static string Field(JsonNode data, string name)
        {
            JsonObject obj = data as JsonObject;
            return obj == null ? "" : PlayerStore.Text(obj, name);
        }

        private Task OnAddUser(SocketConnection conn, JsonNode data)
        {
            string facebookId = Field(data, "facebookId");
            if (facebookId == "")
            {
                return Task.CompletedTask;
            }
            lock (gate)
            {
                conn.FacebookId = facebookId;
                conn.FriendIds = new HashSet<string>(RestApi.ParseIds(Field(data, "friendIds")));
                byFacebookId[facebookId] = conn;
            }
            store.SetStatus(facebookId, PlayerStore.StatusOnline);
            return NotifyFriends(conn, facebookId);
        }

        /// <summary>removeUser, or the socket dropped: offline, and the friends are told.</summary>
        private Task GoOffline(SocketConnection conn)
        {
            string facebookId;
            lock (gate)
            {
                facebookId = conn.FacebookId;
                conn.FacebookId = null;
                SocketConnection current;
                if (facebookId == null || !byFacebookId.TryGetValue(facebookId, out current) || current != conn)
                {
                    return Task.CompletedTask;
                }
                byFacebookId.Remove(facebookId);
            }
            store.SetStatus(facebookId, PlayerStore.StatusOffline);
            return NotifyFriends(conn, facebookId);
        }

        /// <summary>gameStart and gameComplete: the player is playing, or back online; the friends are told.</summary>
        private Task SetStatus(SocketConnection conn, int status)
        {
            string facebookId = conn.FacebookId;
            if (string.IsNullOrEmpty(facebookId))
            {
                return Task.CompletedTask;
            }
            store.SetStatus(facebookId, status);
            return NotifyFriends(conn, facebookId);
        }

        /// <summary>The friend gets the challenge if connected; the sender learns whether it went.</summary>
        private async Task OnSendChallenge(SocketConnection conn, JsonNode data)
        {
            SocketConnection friend = Find(Field(data, "friendId"));
            if (friend != null)
            {
                await friend.EmitAsync("onGetChallenge", new JsonObject
                {
                    ["data"] = new JsonObject { ["facebookId"] = Field(data, "facebookId"), ["roomIndex"] = data["roomIndex"]?.DeepClone() }
                });
            }
            await conn.EmitAsync("onSendChallengeResult", new JsonObject { ["status"] = friend != null });
        }

        /// <summary>The challenger learns the answer; the one answering learns whether the challenger is still there.</summary>
        private async Task OnManageChallenge(SocketConnection conn, JsonNode data)
        {
            SocketConnection challenger = Find(Field(data, "friendId"));
            if (challenger != null)
            {
                await challenger.EmitAsync("onChallengeResponse", new JsonObject
                {
                    ["data"] = new JsonObject { ["isAccepted"] = data["isAccepted"]?.DeepClone() }
                });
            }
            await conn.EmitAsync("onManageChallengeResult", new JsonObject { ["status"] = challenger != null });
        }

        private async Task OnCreatePrivateRoom(SocketConnection conn, JsonNode data)
        {
            string code;
            lock (gate)
            {
                do
                {
                    code = codes.Next(100000, 1000000).ToString();
                }
                while (privateRooms.ContainsKey(code));
                privateRooms[code] = (conn, data.DeepClone().AsObject());
            }
            await conn.EmitAsync("onCreatePrivateRoom", new JsonObject
            {
                ["response"] = new JsonObject { ["status"] = true, ["message"] = "Room created" },
                ["data"] = int.Parse(code)
            });
        }

        private async Task OnGetPrivateRoom(SocketConnection conn, JsonNode data)
        {
            bool found;
            (SocketConnection creator, JsonObject room) entry;
            lock (gate)
            {
                found = privateRooms.TryGetValue(Field(data, "code"), out entry);
            }
            await conn.EmitAsync("onGetPrivateRoom", new JsonObject
            {
                ["response"] = new JsonObject { ["status"] = found, ["message"] = found ? "Room found" : "Room not found" },
                ["data"] = found ? entry.room.DeepClone() : null
            });
        }

        /// <summary>The creator is told who joined; the code is then used up.</summary>
        private async Task OnJoinPrivateRoom(SocketConnection conn, JsonNode data)
        {
            bool found;
            (SocketConnection creator, JsonObject room) entry;
            lock (gate)
            {
                found = privateRooms.Remove(Field(data, "code"), out entry);
            }
            if (!found)
            {
                return;
            }
            JsonObject joiner = data.DeepClone().AsObject();
            joiner.Remove("code");
            joiner["roomIndex"] = entry.room["roomIndex"]?.DeepClone();
            joiner["roomName"] = entry.room["roomName"]?.DeepClone();
            await entry.creator.EmitAsync("onOpponentJoinPrivateRoom", new JsonObject
            {
                ["response"] = new JsonObject { ["status"] = true, ["message"] = "Opponent joined" },
                ["data"] = joiner
            });
        }

        /// <summary>A friend who is not connected would get a push notification; the stand-in has no phone to send it to.</summary>
        private Task OnNotifyToFriend(SocketConnection conn, JsonNode data)
        {
            Console.WriteLine("GameServer: notification to " + Field(data, "friendId") + ": " + Field(data, "playerName") + " wants to play");
            return Task.CompletedTask;
        }

        /// <summary>Emits onFriendStatusChanged to every registered socket that is a friend either way.</summary>
        private async Task NotifyFriends(SocketConnection conn, string facebookId)
        {
            List<SocketConnection> targets = new List<SocketConnection>();
            lock (gate)
            {
                foreach (SocketConnection other in byFacebookId.Values)
                {
                    if (other != conn && other.FacebookId != facebookId
                        && (conn.FriendIds.Contains(other.FacebookId) || other.FriendIds.Contains(facebookId)))
                    {
                        targets.Add(other);
                    }
                }
            }
            JsonObject payload = new JsonObject { ["data"] = store.FriendEntry(facebookId) };
            foreach (SocketConnection target in targets)
            {
                await target.EmitAsync("onFriendStatusChanged", payload);
            }
        }
    }
}

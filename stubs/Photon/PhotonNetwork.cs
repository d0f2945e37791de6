// Stand-in for Photon PUN's client (Photon.Pun), a game server's client: it talks to the room relay of
// stubs/GameServer over a WebSocket. Connect, create or join a room by name, join a random room that
// matches, leave; the room's players with actor numbers; a view's RPC goes through the relay to the room's
// other clients (or to all) and is raised on the main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>
    /// All client state lives in static fields that are read and changed on the main thread.
    /// ConnectUsingSettings starts a background task that connects and then passes each complete
    /// JSON message through Engine.Post to Dispatch. Dispatch updates CurrentRoom and raises the
    /// matching callback interface on each registered target. Sends are chained onto one task, so
    /// they leave in order. Requests waiting for the relay's answer, and each pending send, hold
    /// Engine's outside-work count until they finish.
    /// </summary>
    public enum RpcTarget
    {
        All,
        Others,
        AllViaServer
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute
    {
    }

    public static class PhotonNetwork
    {
        /// <summary>The relay's address; the game's settings point it at the game server.</summary>
        public static string ServerAddress = "ws://127.0.0.1:5080/photon";
        public static string NickName = "";
        public static Room CurrentRoom;
        public static Player LocalPlayer = new Player { IsLocal = true };

        private static readonly List<object> targets = new List<object>();
        private static ClientWebSocket socket;
        private static Task sending = Task.CompletedTask;
        private static string pendingOp;
        /// <summary>Requests waiting for the relay's answer (a join, a leave); the game is not idle meanwhile.</summary>
        private static int awaiting;

        public static bool IsConnected => socket != null && socket.State == WebSocketState.Open;

        public static Player[] PlayerList => CurrentRoom == null ? new Player[0] : CurrentRoom.Players.Values.OrderBy(p => p.ActorNumber).ToArray();

        public static void AddCallbackTarget(object target)
        {
            if (!targets.Contains(target))
                targets.Add(target);
        }

        public static void RemoveCallbackTarget(object target)
        {
            targets.Remove(target);
        }

        public static bool ConnectUsingSettings()
        {
            if (socket != null)
                return false;
            ClientWebSocket connecting = new ClientWebSocket();
            socket = connecting;
            Engine.BeginOutsideWork();
            Task.Run(async () =>
            {
                bool connected = false;
                try
                {
                    await connecting.ConnectAsync(new Uri(ServerAddress), CancellationToken.None);
                    connected = true;
                    Engine.Post(() => Raise<IConnectionCallbacks>(c => c.OnConnectedToMaster()));
                    Engine.EndOutsideWork();
                    await ReceiveLoop(connecting);
                }
                catch (Exception e)
                {
                    if (!connected)
                        Engine.EndOutsideWork();
                    Debug.LogWarning("Photon: " + e.Message);
                }
                Engine.Post(() =>
                {
                    if (socket != connecting)
                        return;
                    socket = null;
                    CurrentRoom = null;
                    while (awaiting > 0)
                        Answered();
                    // Every drop reports ExceptionOnConnect, including a relay that closes a
                    // working connection, whereas PUN gives the actual cause.
                    Raise<IConnectionCallbacks>(c => c.OnDisconnected(DisconnectCause.ExceptionOnConnect));
                });
            });
            return true;
        }

        public static void Disconnect()
        {
            // In PUN, Disconnect leads to OnDisconnected with DisconnectByClientLogic. Here socket
            // is cleared before the abort, so the receive task's cleanup finds a different socket
            // and no OnDisconnected is raised at all.
            ClientWebSocket closing = socket;
            socket = null;
            CurrentRoom = null;
            while (awaiting > 0)
                Answered();
            if (closing != null)
                closing.Abort();
        }

        public static bool CreateRoom(string roomName, RoomOptions roomOptions)
        {
            JObject properties = JObject.FromObject(roomOptions.CustomRoomProperties.ToDictionary(p => p.Key.ToString(), p => p.Value));
            return Join("create", new JObject { ["room"] = roomName, ["create"] = true, ["visible"] = roomOptions.IsVisible, ["max"] = roomOptions.MaxPlayers, ["properties"] = properties });
        }

        public static bool JoinRoom(string roomName)
        {
            return Join("join", new JObject { ["room"] = roomName });
        }

        public static bool JoinRandomRoom(ExitGames.Client.Photon.Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
        {
            JObject expected = JObject.FromObject(expectedCustomRoomProperties.ToDictionary(p => p.Key.ToString(), p => p.Value));
            // expectedMaxPlayers is never sent, so unlike PUN the random match takes no account of
            // room size.
            return Join("random", new JObject { ["room"] = null, ["expected"] = expected });
        }

        public static bool LeaveRoom()
        {
            if (CurrentRoom == null)
                return false;
            Await();
            Send(new JObject { ["op"] = "leave" });
            return true;
        }

        private static bool Join(string op, JObject message)
        {
            if (!IsConnected || CurrentRoom != null)
                return false;
            pendingOp = op;
            message["op"] = "join";
            message["nick"] = NickName;
            Await();
            Send(message);
            return true;
        }

        private static void Await()
        {
            awaiting++;
            Engine.BeginOutsideWork();
        }

        private static void Answered()
        {
            if (awaiting == 0)
                return;
            awaiting--;
            Engine.EndOutsideWork();
        }

        internal static void SendRpc(PhotonView view, string methodName, RpcTarget target, object[] args)
        {
            JArray encoded = new JArray(args.Select(Encode));
            Send(new JObject { ["op"] = "rpc", ["view"] = view.ViewID, ["method"] = methodName, ["target"] = target.ToString(), ["args"] = encoded });
        }

        internal static JToken Encode(object arg)
        {
            if (arg is Vector3 v)
                return new JObject { ["x"] = v.x, ["y"] = v.y, ["z"] = v.z };
            if (arg is Enum)
                return Convert.ToInt32(arg);
            return arg == null ? JValue.CreateNull() : JToken.FromObject(arg);
        }

        private static void Send(JObject message)
        {
            ClientWebSocket target = socket;
            if (target == null)
                return;
            byte[] bytes = Encoding.UTF8.GetBytes(message.ToString(Newtonsoft.Json.Formatting.None));
            Engine.BeginOutsideWork();
            sending = sending.ContinueWith(async _ =>
            {
                try
                {
                    await target.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("Photon: " + e.Message);
                }
                finally
                {
                    Engine.EndOutsideWork();
                }
            }).Unwrap();
        }

        private static async Task ReceiveLoop(ClientWebSocket from)
        {
            byte[] buffer = new byte[8192];
            using MemoryStream text = new MemoryStream();
            while (from.State == WebSocketState.Open)
            {
                WebSocketReceiveResult result = await from.ReceiveAsync(buffer, CancellationToken.None);
                if (result.MessageType == WebSocketMessageType.Close)
                    return;
                text.Write(buffer, 0, result.Count);
                if (!result.EndOfMessage)
                    continue;
                JObject message = JObject.Parse(Encoding.UTF8.GetString(text.ToArray()));
                text.SetLength(0);
                Engine.Post(() =>
                {
                    if (socket == from)
                        Dispatch(message);
                });
            }
        }

        private static void Dispatch(JObject message)
        {
            switch ((string)message["op"])
            {
                case "joined":
                    Answered();
                    CurrentRoom = new Room { Name = (string)message["room"], MaxPlayers = (int)message["max"] };
                    LocalPlayer = new Player { ActorNumber = (int)message["actor"], NickName = NickName, IsLocal = true };
                    foreach (JToken p in message["players"])
                        AddPlayer(p);
                    Raise<IMatchmakingCallbacks>(c => c.OnJoinedRoom());
                    break;
                case "joinFailed":
                    Answered();
                    string error = (string)message["message"];
                    // Each kind of request gets one fixed error code, whatever the relay's message
                    // says.
                    if (pendingOp == "create")
                        Raise<IMatchmakingCallbacks>(c => c.OnCreateRoomFailed(32766, error));
                    else if (pendingOp == "random")
                        Raise<IMatchmakingCallbacks>(c => c.OnJoinRandomFailed(32760, error));
                    else
                        Raise<IMatchmakingCallbacks>(c => c.OnJoinRoomFailed(32758, error));
                    break;
                case "entered":
                    Player entered = AddPlayer(message["player"]);
                    Raise<IInRoomCallbacks>(c => c.OnPlayerEnteredRoom(entered));
                    break;
                case "left":
                    if (CurrentRoom != null && CurrentRoom.Players.TryGetValue((int)message["actor"], out Player left))
                    {
                        CurrentRoom.Players.Remove(left.ActorNumber);
                        Raise<IInRoomCallbacks>(c => c.OnPlayerLeftRoom(left));
                    }
                    break;
                case "leftRoom":
                    Answered();
                    CurrentRoom = null;
                    Raise<IMatchmakingCallbacks>(c => c.OnLeftRoom());
                    break;
                case "rpc":
                    PhotonView view = UnityEngine.Object.FindObjectsOfType<PhotonView>().FirstOrDefault(v => v.ViewID == (int)message["view"]);
                    if (view != null)
                        view.Invoke((string)message["method"], (JArray)message["args"]);
                    break;
            }
        }

        private static Player AddPlayer(JToken p)
        {
            int actor = (int)p["actor"];
            Player player = actor == LocalPlayer.ActorNumber ? LocalPlayer : new Player { ActorNumber = actor, NickName = (string)p["nick"] };
            CurrentRoom.Players[actor] = player;
            return player;
        }

        private static void Raise<T>(Action<T> call)
        {
            foreach (T target in targets.OfType<T>().ToList())
                call(target);
        }
    }

    /// <summary>
    /// A networked object. Its owner is the actor whose number is the view id divided by 1000, as in
    /// Photon; an RPC runs the [PunRPC] method of that name on the object's components.
    /// </summary>
    public class PhotonView : MonoBehaviour
    {
        public int ViewID;

        public Player Owner => PhotonNetwork.CurrentRoom != null && PhotonNetwork.CurrentRoom.Players.TryGetValue(ViewID / 1000, out Player p) ? p : null;

        public bool IsMine => ViewID / 1000 == PhotonNetwork.LocalPlayer.ActorNumber;

        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            if (target == RpcTarget.All)
                Invoke(methodName, new JArray(parameters.Select(PhotonNetwork.Encode)));
            PhotonNetwork.SendRpc(this, methodName, target == RpcTarget.All ? RpcTarget.Others : target, parameters);
        }

        internal void Invoke(string methodName, JArray args)
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                var method = behaviour.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.IsDefined(typeof(PunRPC), true));
                if (method == null)
                    continue;
                var parameters = method.GetParameters();
                object[] values = parameters.Select((p, i) => args[i].ToObject(p.ParameterType)).ToArray();
                method.Invoke(behaviour, values);
                return;
            }
            Debug.LogWarning("Photon: no RPC " + methodName + " on view " + ViewID);
        }
    }
}

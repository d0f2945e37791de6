// Replaces the SocketIOComponent of the Unity SocketIO asset: the wire work is handed to the SocketIOClient package; received events are queued and raised on the main thread in Update.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using SocketIOClient.Common;
using UnityEngine;

namespace SocketIO
{
    /// <summary>
    /// Unlike the asset's component, this one has no autoConnect and never connects by itself when
    /// it starts: the game must call Connect.
    /// </summary>
    public class SocketIOComponent : MonoBehaviour
    {
        /// <summary>The server as the asset takes it, e.g. "ws://127.0.0.1:5080/socket.io/?EIO=4&amp;transport=websocket".</summary>
        public string url = "ws://127.0.0.1:5080/socket.io/?EIO=4&transport=websocket";

        private SocketIOClient.SocketIO socket;
        private readonly Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();
        // Filled and emptied on the main thread only: the package's threads hand events over with Engine.Post.
        private readonly List<SocketIOEvent> eventQueue = new List<SocketIOEvent>();
        private readonly object sendLock = new object();
        private Task sendChain = Task.CompletedTask;
        private bool connecting;
        // 1 while a Connect holds the frame loop's outside work: until it connects, fails, or its first try fails
        // (the package then retries in the background, as the asset does, without holding up the frames).
        private int connectWork;
        // Emits whose answer may still be on its way: each holds the frame loop's outside work open until the
        // next event comes in or ReplyWait passes, so a loop run "until idle" sees the server's answer.
        private readonly List<Awaiting> awaitingReplies = new List<Awaiting>();
        private static readonly TimeSpan ReplyWait = TimeSpan.FromMilliseconds(300);

        private class Awaiting
        {
            private int done;

            public void Release()
            {
                if (Interlocked.Exchange(ref done, 1) == 0)
                {
                    Engine.EndOutsideWork();
                }
            }
        }

        public bool IsConnected
        {
            get { return socket != null && socket.Connected; }
        }

        public void Connect()
        {
            if (connecting || IsConnected)
            {
                return;
            }
            if (socket == null)
            {
                socket = CreateSocket();
            }
            connecting = true;
            connectWork = 1;
            Engine.BeginOutsideWork();
            socket.ConnectAsync().ContinueWith(task =>
            {
                if (task.IsFaulted || task.IsCanceled)
                {
                    string message = task.Exception != null ? task.Exception.GetBaseException().Message : "connection cancelled";
                    Debug.LogWarning("SocketIO: could not connect to " + url + ": " + message);
                    Enqueue(new SocketIOEvent("error", new JSONObject(QuoteJson(message))));
                }
                Engine.Post(() => connecting = false);
                EndConnectWork();
            });
        }

        public void Close()
        {
            if (socket == null)
            {
                return;
            }
            SocketIOClient.SocketIO closing = socket;
            Engine.BeginOutsideWork();
            Chain(() => closing.DisconnectAsync(), "close", true, false);
        }

        /// <summary>
        /// Unlike the asset, there is no Off here, so a handler added with On stays for the
        /// component's life.
        /// </summary>
        public void On(string ev, Action<SocketIOEvent> callback)
        {
            if (!handlers.TryGetValue(ev, out List<Action<SocketIOEvent>> list))
            {
                list = new List<Action<SocketIOEvent>>();
                handlers[ev] = list;
            }
            list.Add(callback);
        }

        public void Emit(string ev)
        {
            Send(ev, null);
        }

        /// <summary>
        /// Unlike the asset, no Emit here takes a callback for the server's acknowledgement.
        /// </summary>
        public void Emit(string ev, JSONObject data)
        {
            Send(ev, data);
        }

        private void Update()
        {
            if (eventQueue.Count == 0)
            {
                return;
            }
            List<SocketIOEvent> events = new List<SocketIOEvent>(eventQueue);
            eventQueue.Clear();
            foreach (SocketIOEvent received in events)
            {
                Raise(received);
            }
        }

        private void OnApplicationQuit()
        {
            Close();
        }

        private void OnDestroy()
        {
            if (socket == null)
            {
                return;
            }
            SocketIOClient.SocketIO closing = socket;
            socket = null;
            Chain(() =>
            {
                closing.Dispose();
                return Task.CompletedTask;
            }, "dispose", false, false);
        }

        private void Raise(SocketIOEvent received)
        {
            if (!handlers.TryGetValue(received.name, out List<Action<SocketIOEvent>> list))
            {
                return;
            }
            foreach (Action<SocketIOEvent> handler in list.ToArray())
            {
                try
                {
                    handler(received);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private void Send(string ev, JSONObject data)
        {
            if (!IsConnected)
            {
                Debug.LogWarning("SocketIO: not connected, \"" + ev + "\" not sent");
                return;
            }
            SocketIOClient.SocketIO sending = socket;
            Engine.BeginOutsideWork();
            if (data == null)
            {
                Chain(() => sending.EmitAsync(ev), ev, true, true);
            }
            else
            {
                object[] args = { JsonDocument.Parse(data.ToString()).RootElement.Clone() };
                Chain(() => sending.EmitAsync(ev, args), ev, true, true);
            }
        }

        // Runs the package's calls one after another, so that emits leave in the order the game made them.
        // A call that holds outside work ends it here, or, for an emit, hands it on to wait for an answer.
        private void Chain(Func<Task> work, string what, bool holdsWork, bool awaitReply)
        {
            lock (sendLock)
            {
                sendChain = sendChain.ContinueWith(_ => work()).Unwrap().ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        Debug.LogWarning("SocketIO: " + what + " failed: " + task.Exception.GetBaseException().Message);
                    }
                    if (!holdsWork)
                    {
                        return;
                    }
                    if (awaitReply && !task.IsFaulted)
                    {
                        Awaiting awaiting = new Awaiting();
                        lock (awaitingReplies)
                        {
                            awaitingReplies.Add(awaiting);
                        }
                        Task.Delay(ReplyWait).ContinueWith(_ =>
                        {
                            lock (awaitingReplies)
                            {
                                awaitingReplies.Remove(awaiting);
                            }
                            awaiting.Release();
                        });
                    }
                    else
                    {
                        Engine.EndOutsideWork();
                    }
                });
            }
        }

        private void EndConnectWork()
        {
            if (Interlocked.Exchange(ref connectWork, 0) == 1)
            {
                Engine.EndOutsideWork();
            }
        }

        private void Enqueue(SocketIOEvent received)
        {
            Engine.Post(() => eventQueue.Add(received));
            lock (awaitingReplies)
            {
                foreach (Awaiting awaiting in awaitingReplies)
                {
                    awaiting.Release();
                }
                awaitingReplies.Clear();
            }
        }

        // The asset's url names the transport in its query; the package wants the http(s) server address and the path apart.
        private SocketIOClient.SocketIO CreateSocket()
        {
            Uri address = new Uri(url);
            bool secure = address.Scheme == "wss" || address.Scheme == "https";
            Uri server = new UriBuilder(secure ? "https" : "http", address.Host, address.Port).Uri;
            SocketIOClient.SocketIOOptions options = new SocketIOClient.SocketIOOptions();
            options.Transport = TransportProtocol.WebSocket;
            options.AutoUpgrade = false;
            options.EIO = EngineIO.V4;
            string path = address.AbsolutePath.TrimEnd('/');
            options.Path = path.Length == 0 ? "/socket.io" : path;
            SocketIOClient.SocketIO created = new SocketIOClient.SocketIO(server, options);
            created.OnConnected += (sender, e) => Enqueue(new SocketIOEvent("connect"));
            created.OnDisconnected += (sender, reason) => Enqueue(new SocketIOEvent("disconnect"));
            created.OnReconnectError += (sender, error) => EndConnectWork();
            created.OnError += (sender, message) => Enqueue(new SocketIOEvent("error", new JSONObject(QuoteJson(message))));
            created.OnAny((name, context) =>
            {
                Enqueue(new SocketIOEvent(name, FirstArgument(context)));
                return Task.CompletedTask;
            });
            return created;
        }

        private static JSONObject FirstArgument(SocketIOClient.IEventContext context)
        {
            try
            {
                JsonElement first = context.GetValue<JsonElement>(0);
                return first.ValueKind == JsonValueKind.Undefined ? null : new JSONObject(first.GetRawText());
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string QuoteJson(string text)
        {
            return JsonSerializer.Serialize(text ?? "");
        }
    }
}

// Replaces the SocketIOEvent class of the Unity SocketIO asset: a received event's name and its first argument.
namespace SocketIO
{
    public class SocketIOEvent
    {
        public string name { get; set; }

        /// <summary>The event's first argument, or null when it came with none.</summary>
        public JSONObject data { get; set; }

        public SocketIOEvent(string name) : this(name, null)
        {
        }

        public SocketIOEvent(string name, JSONObject data)
        {
            this.name = name;
            this.data = data;
        }

        public override string ToString()
        {
            return string.Format("[SocketIOEvent: name={0}, data={1}]", name, data);
        }
    }
}

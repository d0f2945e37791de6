/*
 * Enums for WebSocket frame fields, byte order, compression and connection state, mostly
 * byte-backed.
 */
namespace WebSocketSharp
{
	internal enum Mask : byte
	{
		Unmask,
		Mask
	}

	public enum Opcode : byte
	{
		Cont,
		Text,
		Binary,
		/// <summary>
		/// Values 3 to 7 are skipped, so Ping follows as 9 and Pong as 10.
		/// </summary>
		Close = 8,
		Ping,
		Pong
	}

	internal enum Fin : byte
	{
		More,
		Final
	}

	internal enum Rsv : byte
	{
		Off,
		On
	}

	public enum ByteOrder : byte
	{
		Little,
		Big
	}

	public enum CompressionMethod : byte
	{
		None,
		Deflate
	}

	public enum WebSocketState : ushort
	{
		Connecting,
		Open,
		Closing,
		Closed
	}
}

using System;
using System.Security.Principal;
namespace WebSocketSharp.Net
{
	/// <summary>
	/// Specifies the scheme for authentication.
	/// </summary>
	/// <remarks>
	/// The Negotiate, NTLM, and Kerberos authentication schemes are not supported.
	/// </remarks>
	[Flags]
	public enum AuthenticationSchemes
	{
		/// <summary>
		/// Indicates that no authentication is allowed.
		/// </summary>
		None = 0,
		/// <summary>
		/// Indicates digest authentication.
		/// </summary>
		Digest = 1,
		/// <summary>
		/// Indicates basic authentication.
		/// </summary>
		Basic = 8,
		/// <summary>
		/// Indicates anonymous authentication.
		/// </summary>
		Anonymous = 0x8000
	}

	/// <summary>
	/// None is 0, so an unset chunk state is None.
	/// </summary>
	internal enum InputChunkState
	{
		None,
		Body,
		BodyFinished,
		Trailer
	}

	/// <summary>
	/// RequestLine is 0, so it is the default state.
	/// </summary>
	internal enum InputState
	{
		RequestLine,
		Headers
	}

	/// <summary>
	/// None is 0, so an unset line state has seen neither CR nor LF.
	/// </summary>
	internal enum LineState
	{
		None,
		CR,
		LF
	}

}

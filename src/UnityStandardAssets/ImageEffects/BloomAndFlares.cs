/*
 * Bloom and lens flare option sets; the zero-valued defaults are Basic, Auto, Screen and Ghosting.
 */
using UnityEngine;
namespace UnityStandardAssets.ImageEffects
{
	public enum TweakMode34
	{
		Basic,
		Complex
	}

	public enum HDRBloomMode
	{
		Auto,
		On,
		Off
	}

	public enum BloomScreenBlendMode
	{
		Screen,
		Add
	}

	public enum LensflareStyle34
	{
		Ghosting,
		Anamorphic,
		Combined
	}
}

using UnityEngine.UI;

/// <summary>
/// The game's slider; FillEffect fills its gauge from this slider's value.
/// </summary>
public class SliderCustom : Slider
{
}

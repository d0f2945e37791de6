/*
 * Fills the image with one minus the slider value each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillEffect : MonoBehaviour
{
    public SliderCustom slider;
    public Image me;

	private void Update()
	{
        me.fillAmount = 1f - slider.value;
	}
}

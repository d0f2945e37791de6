/*
 * Shows a pop-up through the base view, and plays the button sound after the base view hides it on
 * every HideView call.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    public class ComingSoonView : BaseView
    {
        public Text textFeature;
        public void ShowView(string feature)
        {
            base.ShowView();
        }

        public override void HideView()
        {
            base.HideView();
            SoundManager.Instance.PlayButtonSFX();
        }
    }
}

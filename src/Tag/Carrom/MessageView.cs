/*
 * Shows a one-line message with an optional action for its OK button; each ShowView call replaces
 * the action, which is null by default.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    public class MessageView : BaseView
    {
        public Text textMsg;
        private Action actionOK;

        public void ShowView(string msg, Action actionOK = null)
        {
            this.textMsg.text = msg;
            this.actionOK = actionOK;
            base.ShowView();
        }


        #region ButtonMethod
        public void OnOk()
        {
            SoundManager.Instance.PlayButtonSFX();
            // The view does not hide itself here; closing is left to the action or the caller.
            if (actionOK != null)
            {
                actionOK();
            }
        }
        #endregion
    }
}

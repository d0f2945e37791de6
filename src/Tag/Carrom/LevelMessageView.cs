/*
 * Shows this view with a message, either a given string or one picked at random from the messages
 * list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Tag.Carrom
{
    public class LevelMessageView : BaseView
    {
        public TextMeshProUGUI textMessage;
        public List<string> messages;

        public void ShowMassage(string message)
        {
            textMessage.text = message;
            ShowView();
        }

        public void ShowMassage()
        {
            // Random.Range with int bounds excludes the upper bound, so any index from 0 to Count
            // - 1 can come out; the list must hold at least one entry.
            textMessage.text = messages[UnityEngine.Random.Range(0, messages.Count)];
            ShowView();
        }

        IEnumerator WaitAndCall(float waitTime, Action actionToCall)
        {
            yield return new WaitForSeconds(waitTime);
            if (actionToCall != null)
            {
                actionToCall();
            }
        }
    }
}

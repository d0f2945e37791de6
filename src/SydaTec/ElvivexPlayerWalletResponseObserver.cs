/*
 * Receives the player's wallet balance from Java as a string, logs it and writes it into the debug
 * text of the loyalty registration view.
 */
namespace SydaTec
{
    using UnityEngine;

    public class ElvivexPlayerWalletResponseObserver : AndroidJavaProxy
    {
        public ElvivexPlayerWalletResponseObserver()
            : base("com.nz.elvivex.observers.ElvivexPlayerWalletResponseObserver")
        {
            Debug.Log("ElvivexPlayerWalletResponseObserver constructor");
        }

        public void onResponse(string balance)
        {
            Debug.Log("Message ElvivexPlayerWalletResponseObserver :: Balance - " + balance);
            // The balance is shown exactly as Java sent it, with no parsing or formatting.
            LoyaltyRegistrationView.Instance.debugTxt.text = balance;
        }
    }
}

/*
 * Receives the OTP from the Java SMS module and logs only whether it is empty. It then passes the
 * OTP on unchanged to LoyaltyRegistrationView.SmsSendReceiveOnResponse.
 */
namespace SydaTec
{
    using UnityEngine;

    public class ElvivexSendSMSResponseObserver : AndroidJavaProxy
    {
        public ElvivexSendSMSResponseObserver()
            : base("com.nz.elvivex.observers.ElvivexSendSMSResponseObserver")
        {
            Debug.Log("ElvivexSendSMSResponseObserver constructor");
        }

        public void onResponse(string otp)
        {
            Debug.Log("ElvivexSendSMSResponseObserver onResponse");

            // The OTP value itself is kept out of the log; only empty or received is written.
            Debug.LogError("OTP =" + (string.IsNullOrEmpty(otp) ? "empty" : "received"));

            LoyaltyRegistrationView.Instance.SmsSendReceiveOnResponse(otp);

        }
    }
}

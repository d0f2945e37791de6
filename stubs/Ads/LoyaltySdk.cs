// Stand-in for the loyalty part of the ads SDK (the Java class com.beltarix.mopub.NORRERIAMoPub$LoyaltyModule): an
// OTP by SMS, registration by mobile number (new the first time), a wallet that game events credit. It answers each
// call through the observer handed in, with list and model objects the game's model readers can read.
using System.Collections.Generic;
using UnityEngine;

namespace Ads
{
    public class LoyaltySdk
    {
        public class RegisterUser
        {
            public string FirstName;
            public string LastName;
            public string AirPayToken;
            public bool NewUser;
        }

        public class AppEvent
        {
            public string Event_name;
            public string Event_code;
        }

        /// <summary>What a claimed game event credits to the wallet.</summary>
        public const int EventReward = 10;

        private readonly HashSet<string> registered = new HashSet<string>();
        private readonly System.Random random = new System.Random();
        private int balance;

        public void sendSMS(string mobileNo, AndroidJavaProxy observer)
        {
            string otp = random.Next(100000, 1000000).ToString();
            Engine.Post(() => observer.Invoke("onResponse", new object[] { otp }));
        }

        public void registerUser(string firstName, string lastName, string mobileNo, AndroidJavaProxy observer)
        {
            var user = new RegisterUser { FirstName = firstName, LastName = lastName, AirPayToken = "token-" + mobileNo, NewUser = registered.Add(mobileNo) };
            Engine.Post(() => observer.Invoke("onResponse", new object[] { 200, "Registered", new List<RegisterUser> { user } }));
        }

        public void getPlayerWallet(AndroidJavaProxy observer)
        {
            string text = balance.ToString();
            Engine.Post(() => observer.Invoke("onResponse", new object[] { text }));
        }

        public void claimGameEvent(string eventCode, AndroidJavaProxy observer)
        {
            balance += EventReward;
            var claimed = new List<AppEvent> { new AppEvent { Event_name = eventCode.ToLowerInvariant(), Event_code = eventCode } };
            Engine.Post(() => observer.Invoke("onResponse", new object[] { 200, "Claimed", claimed }));
        }
    }
}

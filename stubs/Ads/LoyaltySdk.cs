// Stand-in for the loyalty part of the ads SDK (the Java class com.beltarix.mopub.NORRERIAMoPub$LoyaltyModule): a
// game event claimed is answered through the observer handed in, with a list of event models the game's model
// readers can read.
using System.Collections.Generic;
using UnityEngine;

namespace Ads
{
    public class LoyaltySdk
    {
        public class AppEvent
        {
            public string Event_name;
        }

        public void claimGameEvent(string eventCode, AndroidJavaProxy observer)
        {
            var claimed = new List<AppEvent> { new AppEvent { Event_name = eventCode.ToLowerInvariant() } };
            Engine.Post(() => observer.Invoke("onResponse", new object[] { 200, "Claimed", claimed }));
        }
    }
}

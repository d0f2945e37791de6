/*
 * Handles the player info response and logs its message. For status 200 with a non-empty list, it
 * reads the player id of every element through ElvivexPlayerInfoModel.
 */
namespace SydaTec
{
    using UnityEngine;

    public class ElvivexPlayerInfoObserver : AndroidJavaProxy
    {
        public ElvivexPlayerInfoObserver()
            : base("com.nz.elvivex.observers.ElvivexPlayerInfoObserver")
        {
            Debug.Log("ElvivexPlayerInfoObserver constructor");
        }

        public void onResponse(int statusCode, string message, AndroidJavaObject playerInfoModelList)
        {
            Debug.Log("Message ElvivexPlayerInfoObserver " + message);
            // Other status codes are not logged, so a failure shows only through the message.
            if (statusCode == 200)
            {
                if (playerInfoModelList != null && playerInfoModelList.Call<int>("size") > 0)
                {
                    for (var i = 0; i < playerInfoModelList.Call<int>("size"); i++)
                    {
                        string playerId = ElvivexPlayerInfoModel.getPlayerId(playerInfoModelList.Call<AndroidJavaObject>("get", i));
                    }
                }
            }
        }
    }
}

/*
 * Pulls the loyalty token out of the module registration response and logs only whether one was
 * found.
 */
namespace SydaTec
{
    using UnityEngine;

    public class ElvivexModuleRegisterObserver : AndroidJavaProxy
    {
        public static string appid;

        public ElvivexModuleRegisterObserver()
            : base("com.nz.elvivex.observers.ElvivexModuleRegisterObserver")
        {
            Debug.Log("ElvivexModuleRegisterObserver constructor");
        }

        public void onResponse(int statusCode, string message, AndroidJavaObject dataList)
        {
            Debug.Log("ElvivexModuleRegisterObserver onResponse statusCode " + statusCode);

            string token = string.Empty;

            // Status 401 is handled the same as 200, so a token is still read from the list in a
            // 401 response.
            if (statusCode.Equals(200) || statusCode.Equals(401))
            {
                if (dataList != null && dataList.Call<int>("size") > 0)
                {
                    // Each pass overwrites token, so the last element's token wins. With an empty
                    // or null list, or any other status, token stays empty and the log says none.
                    for (var i = 0; i < dataList.Call<int>("size"); i++)
                    {
                        token = ElvivexModuleRegisterModel.getElvivexToken(dataList.Call<AndroidJavaObject>("get", i));
                    }
                }
            }
            Debug.Log("Elvivex Loyalty token : " + (string.IsNullOrEmpty(token) ? "none" : "received"));
        }
    }
}

/*
 * Receives invite codes from the Java loyalty SDK. For status 200 and a non-empty list, it logs
 * the refer code and refer link of each element together with its index.
 */
namespace SydaTec
{
    using UnityEngine;

    public class ElvivexInviteCodeObserver : AndroidJavaProxy
    {
        public ElvivexInviteCodeObserver()
            : base("com.nz.elvivex.observers.ElvivexInviteCodeObserver")
        {
            Debug.Log("InviteCodeObserverconstructor");
        }

        public void onResponse(int statusCode, string message, AndroidJavaObject codeList)
        {
            Debug.Log("ElvivexInviteCodeObserver onResponse statusCode " + statusCode + " message " + message);

            if (statusCode == 200)
            {
                if (codeList != null && codeList.Call<int>("size") > 0)
                {
                    // These are declared outside the loop, so after it ends they hold the last
                    // element's values. For example, with a three-item list they hold the code and
                    // link from index 2.
                    string refCode = string.Empty;
                    string refLink = string.Empty;
                    for (var i = 0; i < codeList.Call<int>("size"); i++)
                    {
                        refCode = ElvivexInviteCodeModel.getReferCode(codeList.Call<AndroidJavaObject>("get", i));
                        refLink = ElvivexInviteCodeModel.getReferLink(codeList.Call<AndroidJavaObject>("get", i));

                        Debug.Log(" i " + i + "refCode " + refCode + " refLink : " + refLink);

                    }
                }
            }
        }
    }
}

/*
 * Reads three invite and referral strings from a Java object by calling its same-named getters
 * through Unity's JNI bridge.
 */
using UnityEngine;

public class ElvivexInviteCodeModel
{
    public static string getInviteCode(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getInviteCode");
    }

    public static string getReferCode(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getReferCode");
    }

    public static string getReferLink(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getReferLink");
    }
}

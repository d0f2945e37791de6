/*
 * Reads one player's profile and linked-account identifiers from a Java object. Every method is a
 * static pass-through that names a Java getter and returns its String result unchanged, so this
 * class adds no validation, defaults or caching.
 */
using UnityEngine;

public class ElvivexPlayerInfoModel
{
    public static string getPlayerId(AndroidJavaObject androidJavaObject)
    {
        // Passing a null wrapper throws NullReferenceException before any Java call, and nothing
        // is checked on the value that comes back.
        return androidJavaObject.Call<string>("getPlayerId");
    }

    public static string getMobileNumber(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getMobileNumber");
    }

    public static string getUserName(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getUserName");
    }

    public static string getUserEmailId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getUserEmailId");
    }

    public static string getStatus(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getStatus");
    }

    public static string getSource(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getSource");
    }

    public static string getAddDate(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAddDate");
    }

    public static string getPlayerAppId(AndroidJavaObject androidJavaObject)
    {
        // getPlayerAppId, getAppId and getAppPlayerId call three separate Java getters. Each name
        // is sent verbatim, so a misspelling fails only at runtime, when the method lookup fails.
        return androidJavaObject.Call<string>("getPlayerAppId");
    }

    public static string getAppId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppId");
    }

    public static string getDeviceId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getDeviceId");
    }

    public static string getAppPlayerId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppPlayerId");
    }

    public static string getFcm_id(AndroidJavaObject androidJavaObject)
    {
        // Names with underscores, like this one, must match the Java method exactly, because the
        // string is the only link between the two sides.
        return androidJavaObject.Call<string>("getFcm_id");
    }

    public static string getAccess_token(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAccess_token");
    }

    public static string getAppUsername(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppUsername");
    }

    public static string getAppEmailId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppEmailId");
    }

    public static string getAppFbId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppFbId");
    }

    public static string getAppGoogleId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppGoogleId");
    }
}

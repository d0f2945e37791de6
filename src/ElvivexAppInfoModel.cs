/*
 * Reads app-level settings and flags from a Java object, each static method forwarding to the Java
 * getter of the same name through Unity's JNI bridge. The methods are independent and keep no
 * state.
 */
using UnityEngine;

public class ElvivexAppInfoModel
{
    public static string getAppId(AndroidJavaObject androidJavaObject)
    {
        // Each read is a fresh cross-language call, so a caller reading many fields pays one
        // bridge round trip per field.
        return androidJavaObject.Call<string>("getAppId");
    }

    public static string getAppName(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppName");
    }

    public static string getAppSecret(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppSecret");
    }

    public static string getAppCode(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppCode");
    }

    public static string getAppPrivacyPolicy(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppPrivacyPolicy");
    }

    public static string getAppTandC(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppTandC");
    }

    public static string getAppImageUrl(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppImageUrl");
    }

    public static string getAppStatus(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppStatus");
    }

    public static string getAppPackageName(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppPackageName");
    }

    public static string getAppVersion(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppVersion");
    }

    public static bool isAppInstalled(AndroidJavaObject androidJavaObject)
    {
        // Call<bool> maps to a Java boolean return. If the Java method is missing or returns
        // another type, the lookup raises an exception at runtime instead of yielding false.
        return androidJavaObject.Call<bool>("isAppInstalled");
    }

    public static bool isRegistration(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<bool>("isRegistration");
    }
}

/*
 * Reads the token and player id from a Java object through its same-named getters over JNI.
 */
using UnityEngine;

public class ElvivexModuleRegisterModel
{
    public static string getElvivexToken(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getElvivexToken");
    }

    public static string getElvivexPlayerId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getElvivexPlayerId");
    }
}

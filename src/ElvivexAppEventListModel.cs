/*
 * Reads the fields of one event record held by a Java object. Each static method invokes the Java
 * getter of the same name, with no arguments, through Unity's JNI bridge and returns its result.
 * No state is kept, so every read crosses into Java again and the methods can be called in any
 * order.
 */
using UnityEngine;

public class ElvivexAppEventListModel
{
    public static string getEvent_id(AndroidJavaObject androidJavaObject)
    {
        // The generic type sets the JNI return signature that is looked up, so Call<string> needs
        // a Java method returning String. A null argument throws NullReferenceException before any
        // Java call is made.
        return androidJavaObject.Call<string>("getEvent_id");
    }

    public static string getApp_id(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getApp_id");
    }

    public static string getEvent_name(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getEvent_name");
    }

    public static string getEvent_code(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getEvent_code");
    }

    public static string getDisplay_name(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getDisplay_name");
    }

    public static string getEvent_type(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getEvent_type");
    }

    public static string getPoints(AndroidJavaObject androidJavaObject)
    {
        // Points comes back as text, and any conversion to a number is left to the caller.
        return androidJavaObject.Call<string>("getPoints");
    }

    public static string getStatus(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getStatus");
    }

    public static string getCreated_at(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getCreated_at");
    }

    public static string getCreated_by(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getCreated_by");
    }

    public static string getUpdated_at(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getUpdated_at");
    }

    public static string getUpdated_by(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getUpdated_by");
    }
}

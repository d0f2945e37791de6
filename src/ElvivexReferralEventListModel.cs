/*
 * Reads one referral-event item from a Java object, each static method calling the same-named
 * no-argument Java getter through JNI and returning the value unchanged. Nothing is cached or
 * converted, so each call is a separate bridge call and the methods can be used in any order.
 */
using UnityEngine;

/// <summary>
/// Readers for one referral-event item. Most fields mirror ElvivexReferralDetailModel, but the
/// return types differ in places.
/// </summary>
public class ElvivexReferralEventListModel
{
    public static string getPlayerId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getPlayerId");
    }

    public static string getRpt_id(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getRpt_id");
    }

    public static string getApp_id(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getApp_id");
    }

    public static string getReferred_by(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getReferred_by");
    }

    public static string getGoal_code(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getGoal_code");
    }

    public static string getReward_amount(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getReward_amount");
    }

    public static string getGoal_achieved_from(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getGoal_achieved_from");
    }

    public static string getGoal_achieved_to(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getGoal_achieved_to");
    }

    public static string getExpiry_date(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getExpiry_date");
    }

    public static string getMinimum_amount(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getMinimum_amount");
    }

    public static string getIs_percentage(AndroidJavaObject androidJavaObject)
    {
        // Read as a string here, so testing it as a flag means a text comparison. If the Java
        // method returns boolean, this call throws at runtime.
        return androidJavaObject.Call<string>("getIs_percentage");
    }

    public static bool isIs_goal_achieved(AndroidJavaObject androidJavaObject)
    {
        // The name is passed exactly as written, including the doubled prefix, and the Java method
        // must return boolean for this Call<bool> to resolve.
        return androidJavaObject.Call<bool>("isIs_goal_achieved");
    }
}

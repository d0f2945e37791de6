/*
 * Reads a referral summary and its reward-goal fields from a Java object through same-named Java
 * getters over Unity's JNI bridge. Amounts and dates come back as strings and are not parsed here.
 * getRefDetail is the one reader that returns another Java object rather than a value, and the
 * caller reads that object further.
 */
using UnityEngine;

public class ElvivexReferralDetailModel
{
    public static string getTotal_referral_earned(AndroidJavaObject androidJavaObject)
    {
        // The total is returned as text exactly as Java produces it, so any arithmetic requires
        // the caller to parse it first.
        return androidJavaObject.Call<string>("getTotal_referral_earned");
    }

    public static AndroidJavaObject getRefDetail(AndroidJavaObject androidJavaObject)
    {
        // The result wraps a Java reference. AndroidJavaObject is IDisposable, so the caller owns
        // it, and disposing it releases that reference instead of waiting for garbage collection.
        return androidJavaObject.Call<AndroidJavaObject>("getRefDetail");
    }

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

    public static string getUser_name(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getUser_name");
    }

    public static string getMinimum_amount(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getMinimum_amount");
    }

    /// <summary>
    /// Read here as a boolean. ElvivexReferralEventListModel reads the same getter name as a
    /// string, so the two cannot be swapped.
    /// </summary>
    public static bool getIs_percentage(AndroidJavaObject androidJavaObject)
    {
        // If the Java getter returns a String instead, this lookup fails with an exception at
        // runtime.
        return androidJavaObject.Call<bool>("getIs_percentage");
    }
}

/*
 * Reads the fields of a registered-user result from a Java object, covering identifiers, tokens,
 * profile data, verification flags and one-time-code data. Each static method forwards to the Java
 * getter named in its string and returns the value unchanged, with no caching, conversion or
 * shared state. The C# return type must match the Java return type, because Unity picks the JNI
 * signature from the generic argument of Call.
 */
using UnityEngine;

public class ElvivexRegisterUserModel
{

    public static string getToken(AndroidJavaObject androidJavaObject)
    {
        // A null wrapper throws NullReferenceException. A wrapper whose Java class lacks this
        // getter raises an exception from the method lookup.
        return androidJavaObject.Call<string>("getToken");
    }

    public static string getPlayerId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getPlayerId");
    }

    public static string getDeviceId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getDeviceId");
    }

    public static string getAppId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAppId");
    }

    public static string getAirPayToken(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAirPayToken");
    }

    public static string getAirPayConsumerId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getAirPayConsumerId");
    }

    public static string getFirstName(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getFirstName");
    }

    public static string getLastName(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getLastName");
    }

    public static string getToTime(AndroidJavaObject androidJavaObject)
    {
        // The value stays text, so any time parsing or comparison is the caller's job.
        return androidJavaObject.Call<string>("getToTime");
    }

    public static string getIsGuest(AndroidJavaObject androidJavaObject)
    {
        // Read as a string even though the name reads like a flag, so callers compare text rather
        // than test a bool.
        return androidJavaObject.Call<string>("getIsGuest");
    }

    public static string getUserPhoto(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getUserPhoto");
    }

    public static string getUserName(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getUserName");
    }

    public static string getUserEmailId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getUserEmailId");
    }

    public static bool getUserEmailVerified(AndroidJavaObject androidJavaObject)
    {
        // Uses the get prefix yet returns bool. The prefix is only part of the Java method name
        // and says nothing about the type read.
        return androidJavaObject.Call<bool>("getUserEmailVerified");
    }

    public static string getMobileNumber(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getMobileNumber");
    }

    public static string getPassword(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getPassword");
    }

    public static bool getIsUserMobileVerified(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<bool>("getIsUserMobileVerified");
    }

    public static string getFacebookId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getFacebookId");
    }

    public static string getGoogleId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getGoogleId");
    }

    public static string getStatus(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getStatus");
    }

    public static string getSource(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getSource");
    }

    public static string getFcm_token(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getFcm_token");
    }

    public static string getSmsID(AndroidJavaObject androidJavaObject)
    {
        // SMS and OTP identifiers are returned as strings, not numbers, so their exact characters,
        // including leading zeros, pass through untouched.
        return androidJavaObject.Call<string>("getSmsID");
    }

    public static string getOtpPin(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getOtpPin");
    }

    public static string getOtpId(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<string>("getOtpId");
    }

    public static bool isOtpVerified(AndroidJavaObject androidJavaObject)
    {
        // Like isNewUser and isVerified below, this is read through Call<bool>, so the Java method
        // must return boolean.
        return androidJavaObject.Call<bool>("isOtpVerified");
    }

    public static bool isNewUser(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<bool>("isNewUser");
    }

    public static bool isVerified(AndroidJavaObject androidJavaObject)
    {
        return androidJavaObject.Call<bool>("isVerified");
    }

    public static string getRefCode(AndroidJavaObject androidJavaObject)
    {
        // Like the other readers, this makes one bridge call per use, so a caller that needs the
        // value repeatedly can store it instead of reading it again.
        return androidJavaObject.Call<string>("getRefCode");
    }

}

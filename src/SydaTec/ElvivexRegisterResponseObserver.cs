/*
 * Reacts to the loyalty registration response. For status 200 and a non-null list, it logs each
 * user model's names, whether its pay token is present and its new-user flag. It then reports that
 * flag to LoyaltyRegistrationView.
 */
namespace SydaTec
{
    using UnityEngine;

    public class ElvivexRegisterResponseObserver : AndroidJavaProxy
    {
        public static string appid;

        public ElvivexRegisterResponseObserver()
            : base("com.nz.elvivex.observers.ElvivexRegisterResponseObserver")
        {
            Debug.Log("ElvivexRegisterResponseObserver constructor");
        }

        public void onResponse(int statusCode, string message, AndroidJavaObject registerUserModelList)
        {
            if (statusCode.Equals(200))
            {
                if (registerUserModelList != null)
                {
                    for (var i = 0; i < registerUserModelList.Call<int>("size"); i++)
                    {
                        // Only the emptiness of the token is logged, never its value.
                        Debug.Log("getAirpayToken " + (string.IsNullOrEmpty(ElvivexRegisterUserModel.getAirPayToken(registerUserModelList.Call<AndroidJavaObject>("get", i))) ? "empty" : "received"));

                        Debug.Log("getFirstName " + ElvivexRegisterUserModel.getFirstName(registerUserModelList.Call<AndroidJavaObject>("get", i)));

                        Debug.Log("getLastName " + ElvivexRegisterUserModel.getLastName(registerUserModelList.Call<AndroidJavaObject>("get", i)));

                        // LogError makes this line show as an error in the log, even though it
                        // only reports the new-user flag.
                        Debug.LogError("IsNewUser =" + ElvivexRegisterUserModel.isNewUser(registerUserModelList.Call<AndroidJavaObject>("get", i)));

                        // OnLoyaltyRegistrationSuccess runs once per element, so a two-item list
                        // calls it twice. An empty list or a non-200 status never calls it.
                        LoyaltyRegistrationView.Instance.OnLoyaltyRegistrationSuccess(ElvivexRegisterUserModel.isNewUser(registerUserModelList.Call<AndroidJavaObject>("get", i)));
                    }
                }
            }
        }
    }
}

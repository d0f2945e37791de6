/*
 * Handles the Java OTP generation response and logs its message. For status 200 with a non-null
 * list, it reads the pay token of each returned user model and logs only whether the token is
 * empty, never the token itself.
 */
namespace SydaTec
{
    using UnityEngine;

    public class ElvivexGenerateOtpResponseObserver : AndroidJavaProxy
    {
        public ElvivexGenerateOtpResponseObserver()
            : base("com.nz.elvivex.observers.ElvivexGenerateOtpResponseObserver")
        {
            Debug.Log("ElvivexGenerateOtpResponseObserver constructor");
        }

        public void onResponse(int statusCode, string message, AndroidJavaObject registerUserModelList)
        {
            Debug.Log("Message Generate Otp Observer " + message);

            if (statusCode.Equals(200))
            {
                if (registerUserModelList != null)
                {
                    Debug.Log("Model list not null");
                    // No size check comes before the loop, so an empty list simply runs zero
                    // passes.
                    for (var i = 0; i < registerUserModelList.Call<int>("size"); i++)
                    {
                        var airpaytoken = ElvivexRegisterUserModel.getAirPayToken(registerUserModelList.Call<AndroidJavaObject>("get", i));

                        Debug.Log("ElvivexRegisterUserModel airpaytoken " + (string.IsNullOrEmpty(airpaytoken) ? "empty" : "received") + " index " + i);
                    }
                }
            }
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loyalty program's registration screen, as far as the loyalty observers reach it: the wallet's
/// balance in debugTxt, the OTP the SMS step answers, and a registration that marks the player
/// registered, so watched videos earn loyalty.
/// </summary>
public class LoyaltyRegistrationView : Tag.Carrom.BaseView
{
    public static LoyaltyRegistrationView Instance;

    public Text debugTxt;

    private void Awake()
    {
        Instance = this;
    }

    public void SmsSendReceiveOnResponse(string otp)
    {
    }

    public void OnLoyaltyRegistrationSuccess(bool isNewUser)
    {
        PlayerPrefs.SetInt("PlayerLoyaltyRegistration", 1);
    }
}

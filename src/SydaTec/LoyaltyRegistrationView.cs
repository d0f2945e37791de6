using SydaTec;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sign-up for the loyalty program: an OTP is sent by SMS to the mobile number and filled in when
/// it arrives; registering with it marks the player registered, so watched videos earn loyalty;
/// the wallet shows the balance.
/// </summary>
public class LoyaltyRegistrationView : Tag.Carrom.BaseView
{
    public static LoyaltyRegistrationView Instance;

    public InputField inputFirstName;
    public InputField inputLastName;
    public InputField inputMobileNo;
    public InputField inputOtp;
    public Text textMessage;
    public Text debugTxt;

    private string otpSent;

    private void Awake()
    {
        Instance = this;
    }

    #region ButtonMethods
    public void OnSendOtp()
    {
        NORRERIAAdmob.LoyaltyModule.sendSMS(inputMobileNo.text, new ElvivexSendSMSResponseObserver());
    }

    public void OnRegister()
    {
        if (string.IsNullOrEmpty(otpSent) || inputOtp.text != otpSent)
        {
            textMessage.text = "Please enter the OTP sent to your mobile";
            return;
        }
        NORRERIAAdmob.LoyaltyModule.registerUser(inputFirstName.text, inputLastName.text, inputMobileNo.text, new ElvivexRegisterResponseObserver());
    }

    public void OnCheckWallet()
    {
        NORRERIAAdmob.LoyaltyModule.getPlayerWallet(new ElvivexPlayerWalletResponseObserver());
    }
    #endregion

    public void SmsSendReceiveOnResponse(string otp)
    {
        otpSent = otp;
        inputOtp.text = otp;
    }

    public void OnLoyaltyRegistrationSuccess(bool isNewUser)
    {
        PlayerPrefs.SetInt("PlayerLoyaltyRegistration", 1);
        textMessage.text = isNewUser ? "Welcome to the loyalty program!" : "Welcome back!";
    }
}

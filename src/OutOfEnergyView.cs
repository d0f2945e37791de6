/*
 * Offers extra energy when the player runs short. Each time the view is enabled it picks the
 * offer: a free gift of 10 until that gift is claimed, then 3 for a watched video, with the
 * matching button shown. Both reward paths end in OnVideoWatchedForExtraReward, which closes the
 * popup and adds the amount chosen when the view opened. Each button or Escape press logs a
 * "level_energy" event.
 */
using UnityEngine;
using UnityEngine.UI;
using Tag.Carrom;

public class OutOfEnergyView : BaseView {

    public PopUpAnimation popUpAnimation;
    public Text textNumberOfEnergy;
    public GameObject goButtonFree;
    public GameObject goButtonWatchAd;

    private int numberOfEnergy = 3;

    void OnEnable() {
        SetData();
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            HideView();
        }
    }

    public void OnWatchAd() {
        SoundManager.Instance.PlayButtonSFX();
        // Without an available video nothing is granted and nothing hides the popup, so it stays
        // open behind the warning view.
        if (NORRERIA.instance.IsVideoAvailable()) {
            NORRERIA.instance.ShowVideo("level_not_enough_energy", OnVideoWatchedForExtraReward);
            ADManager.Instance.LogEvent("level_not_enough_energy", "yes", AdType.VIDEO, "pull");
        }
        else {
            CommonUIManager.Instance.adsWarningObject.ShowView("level_not_enough_energy");
        }
        NORRERIA.instance.LogEvent("level_energy", "accept");
    }

    public void OnClose() {
        SoundManager.Instance.PlayButtonSFX();
        popUpAnimation.HideView();
        NORRERIA.instance.LogEvent("level_energy", "deny");
    }

    /// <summary>
    /// The flag is set before granting, but the grant still adds the 10 that SetData chose, because
    /// numberOfEnergy is only recomputed on the next enable.
    /// </summary>
    public void OnClaimGift() {
        SoundManager.Instance.PlayButtonSFX();
        DataManager.Instance.IsFreeEnergyClaimed = true;
        NORRERIA.instance.LogEvent("level_energy", "claim_gift");
        OnVideoWatchedForExtraReward(true);
    }

    public override void HideView() {
        base.HideView();
        NORRERIA.instance.LogEvent("level_energy", "deny");
    }

    /// <summary>
    /// Runs from OnEnable, so the amount shown and later granted is fixed when the view opens; for
    /// example, an unclaimed gift gives 10 and the label "X 10".
    /// </summary>
    private void SetData() {
        if (!DataManager.Instance.IsFreeEnergyClaimed) {
            numberOfEnergy = 10;
            goButtonFree.SetActive(true);
            goButtonWatchAd.SetActive(false);
        }
        else {
            numberOfEnergy = 3;
            goButtonFree.SetActive(false);
            goButtonWatchAd.SetActive(true);
        }

        textNumberOfEnergy.text = "X " + numberOfEnergy;
    }

    /// <summary>
    /// Both outcomes close the popup, and only a completed video or the free gift adds energy.
    /// </summary>
    private void OnVideoWatchedForExtraReward(bool isAdComplete) {
        if (isAdComplete) {
            popUpAnimation.HideView();
            EnergyManager.Instance.OnAddEnergy(numberOfEnergy);
        }
        else {
            popUpAnimation.HideView();
        }
    }
}

/*
 * Drives the level-selection screen. On first show it builds one TierView per configured tier; on
 * every show it scrolls to the first completed tier whose gift is unclaimed, or else to the
 * player's current tier. While enabled it listens to energy and level-chest events and keeps the
 * energy counter, refill timer and chest label in step with them. After a level,
 * CheckForAnimationPlay sets a flag that the next ShowView consumes to play a one-shot transition
 * from the previous level button to the next, with raycastBlocker shown until it ends.
 */
using EnergySuite;
using System;
using System.Collections;
using System.Collections.Generic;
using Tag.Carrom;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionViewGamePlay : BaseView
{
    /// <summary>
    /// True once GenerateLevels has run; ShowView rebuilds the tier views only while this is false.
    /// </summary>
    public bool isGenerate;
    public Transform parent;
    public TierView tierPrefab;
    public VerticalScrollRectImproved scroll;
    public LevelInfoView levelInfoView;
    public LevelChestView levelChestView;
    public RewardsClaimView rewardsClaimView;

    [Header("Energy References")]
    public Text amountOfEnergy;
    public Text timeCounterOfEnergy;

    [Header("Chest References")]
    public Text timeCounterOfChest;
    public Text nextChestText;
    public Animation chestAnimation;
    public GameObject goCheckClaimGlow;

    [Header("Current Level Effect")]
    public GameObject prefabCurrentLevelGlow;

    public GameObject raycastBlocker;

    public AnimationCurve animationCurveOfScaling;
    public ParticleSystem levelButtonParticles;

    /// <summary>
    /// Filled by GenerateLevels in tier order, so index n holds the view for levelsHolder.tiers[n];
    /// LevelChangeAnimation reads buttons from it.
    /// </summary>
    private List<TierView> allTiers;

    /// <summary>
    /// Set by CheckForAnimationPlay and cleared by ShowView right after it starts the transition,
    /// so each setting plays the transition at most once.
    /// </summary>
    private bool isShowAnimation;

    private void OnEnable()
    {
        // Clears the glow and chest animation first, then re-applies the current chest state, so
        // an effect from a previous enable does not stay on when the chest is no longer claimable.
        Initialize();
        // Every subscription here has a matching removal in OnDisable.
        EnergySuiteManager.OnAmountChanged += OnAmountChanged;
        EnergySuiteManager.OnTimeLeftChanged += OnTimeLeftChanged;
        LevelChestManager.onChestAvailable += OnChestAvailable;
        LevelChestManager.onChestClaimable += OnChestClaimable;
        EnergyManager.onEnergyFull += OnEnergyFull;
        InitTexts();
    }

    private void OnDisable()
    {
        EnergySuiteManager.OnAmountChanged -= OnAmountChanged;
        EnergySuiteManager.OnTimeLeftChanged -= OnTimeLeftChanged;
        LevelChestManager.onChestAvailable -= OnChestAvailable;
        LevelChestManager.onChestClaimable -= OnChestClaimable;
        EnergyManager.onEnergyFull -= OnEnergyFull;
    }

    private void InitTexts()
    {
        InitChestText();
        InitEnergyText();
    }

    private void Initialize()
    {
        goCheckClaimGlow.SetActive(false);
        chestAnimation.Stop();
        OnChestAvailable();
        OnChestClaimable();
    }

    public void SetScroll()
    {
        // Integer division: with 10 levels per tier, level 23 gives 2 completed tiers.
        int completedTierCount = DataManager.Instance.levelModeData.currentLevelNumber / LevelManager.LevelsPerTier;
        bool canOpenChest = false;
        float scrollLevel = 1f;
        // Each tier is one equal step of the normalized scroll range; with 5 tiers a step is 0.25,
        // so tier i sits at 1 - 0.25 * i.
        float scrollPercentageDistance = 1f / (LevelManager.Instance.levelsHolder.tiers.Count - 1);
        for (int i = 0; i < completedTierCount; i++)
        {
            // The first completed tier whose gift flag is still false wins, so the view stops at
            // the earliest unclaimed reward.
            if (!DataManager.Instance.GetGiftData(LevelManager.Instance.levelsHolder.tiers[i].tierName))
            {
                scrollLevel = 1.0f - (i * scrollPercentageDistance);
                canOpenChest = true;
                break;
            }
        }

        if (!canOpenChest)
        {
            // With no unclaimed gift, scroll to the tier holding the current level: 5 tiers, 10
            // levels per tier and level 23 give 1 - 2 * 0.25 = 0.5. The division is done on ints
            // before the float multiply, and the clamp keeps the result within 0..1.
            scrollLevel = Mathf.Clamp(1.0f - (DataManager.Instance.levelModeData.currentLevelNumber / LevelManager.LevelsPerTier * scrollPercentageDistance), 0, 1);
        }
        Debug.LogError("Scroll:; " + scrollLevel);
        // Animated over 0.5 s from the present scroll position rather than snapped.
        StartCoroutine(SetScrollAnimation(scrollLevel));
    }

    public override void ShowView()
    {
        base.ShowView();
        // Carroms are reset on every show, both on the first build and on a return from a level.
        CarromsHolder.Instance.ResetCarroms();
        if (!isGenerate)
        {
            GenerateLevels();
        }
        // Returns from a Level
        else
        {
            // The transition coroutine started here and the scroll started below run over the same
            // frames.
            if (isShowAnimation)
            {
                StartCoroutine(LevelChangeAnimation());
                isShowAnimation = false;
            }
        }

        SetScroll();
    }

    public void OnChestAvailable()
    {
        // Only switches the label to "Available" when the chest is available; otherwise the labels
        // are left untouched.
        if (LevelChestManager.Instance.IsChestAvailable())
        {
            nextChestText.gameObject.SetActive(false);
            timeCounterOfChest.text = "Available";
        }
    }

    public void OnChestClaimable()
    {
        // The claimable state hides the next-chest caption, labels the timer "Claim" and starts
        // the glow and chest animation; Initialize or a Level_Chest amount change stops them
        // again.
        if (LevelChestManager.Instance.IsChestClaimable())
        {
            nextChestText.gameObject.SetActive(false);
            timeCounterOfChest.text = "Claim";
            goCheckClaimGlow.SetActive(true);
            chestAnimation.Play();
        }
    }

    public void OnEnergyFull()
    {
        // Skips the update while this view's object is inactive.
        if (gameObject.activeSelf)
        {
            amountOfEnergy.text = EnergyManager.Instance.GetCurrentAmount() + "/" + EnergyManager.Instance.GetMaxAmount();
            if (EnergyManager.Instance.IsEnergyFull())
            {
                timeCounterOfEnergy.text = "FULL";
            }
        }
    }

    public void OnBack()
    {
        SoundManager.Instance.PlayButtonSFX();
        // Hides the view before loading the UI scene.
        HideView();
        OnExitLevelMode();
    }

    public void CheckForAnimationPlay()
    {
        // Sets the flag only when the saved current level number equals the number of
        // LevelManager's current level; the next ShowView that finds the tiers already built
        // consumes it.
        if (DataManager.Instance.levelModeData.currentLevelNumber == LevelManager.Instance.currentLevel.levelNumber)
        {
            isShowAnimation = true;
        }
    }

    private void OnExitLevelMode()
    {
        GameManager.Instance.LoadUIScene();
    }

    private void OnAmountChanged(int amount, TimeBasedValue timeBasedValue)
    {
        // Formatted as amount/max, e.g. "3/5".
        string currentEnergy = amount + "/" + timeBasedValue.MaxAmount;

        switch (timeBasedValue.Type)
        {
            case TimeValue.Energy:
                amountOfEnergy.text = currentEnergy;
                if (EnergyManager.Instance.IsEnergyFull())
                {
                    timeCounterOfEnergy.text = "FULL";
                }
                break;
            case TimeValue.Level_Chest:
                // A change on the chest value clears the claim effect and puts the chest
                // transform's rotation back to zero.
                chestAnimation.Stop();
                goCheckClaimGlow.SetActive(false);
                chestAnimation.transform.eulerAngles = Vector3.zero;
                break;
            default:
                break;
        }
    }

    private void InitChestText()
    {
        // Only AVAILABLE and TO_BE_CLAIMED change the text; other statuses leave the labels as
        // they are.
        switch (LevelChestManager.Instance.currentLevelChestStatus)
        {
            case LevelChestStatus.AVAILABLE:
                nextChestText.gameObject.SetActive(false);
                timeCounterOfChest.text = "Available";
                break;
            case LevelChestStatus.TO_BE_CLAIMED:
                timeCounterOfChest.text = "Claim";
                break;
        }
    }
    private void InitEnergyText()
    {
        // Same text as OnEnergyFull writes, but without its active check.
        amountOfEnergy.text = EnergyManager.Instance.GetCurrentAmount() + "/" + EnergyManager.Instance.GetMaxAmount();
        if (EnergyManager.Instance.IsEnergyFull())
        {
            timeCounterOfEnergy.text = "FULL";
        }
    }

    private void OnTimeLeftChanged(TimeSpan timeLeft, TimeBasedValue timeBasedValue)
    {
        string time = string.Empty;

        switch (timeBasedValue.Type)
        {
            case TimeValue.Energy:
                // The energy countdown is written only while energy is not full, and only the
                // Minutes and Seconds parts are shown, so 1 h 5 m 9 s reads "05Min 09Sec".
                if (!EnergyManager.Instance.IsEnergyFull())
                {
                    time = string.Format("{0:00}Min {1:00}Sec", timeLeft.Minutes, timeLeft.Seconds);
                    timeCounterOfEnergy.text = time;
                }
                break;
            case TimeValue.Level_Chest:
                // The chest countdown is shown only in the AVAILABLE status, as
                // hours:minutes:seconds, e.g. "02:05:09"; the Hours part leaves out whole days.
                switch (LevelChestManager.Instance.currentLevelChestStatus)
                {
                    case LevelChestStatus.AVAILABLE:
                        if (!nextChestText.gameObject.activeSelf)
                        {
                            nextChestText.gameObject.SetActive(true);
                        }
                        time = string.Format("{0:00}:{1:00}:{2:00}", timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
                        timeCounterOfChest.text = time;
                        break;
                }

                break;
            case TimeValue.Infinate_Energy:
                // Ignored unless infinite energy is on; then the counter shows the infinity sign,
                // and the timer text is written only while IsEnergyFull is true.
                if (!EnergyManager.Instance.IsInfinateEnergyOn())
                {
                    return;
                }
                amountOfEnergy.text = "∞";
                time = string.Format("{0:00}Min {1:00}Sec", timeLeft.Minutes, timeLeft.Seconds);
                if (EnergyManager.Instance.IsEnergyFull())
                {
                    timeCounterOfEnergy.text = time;
                }
                break;
            default:
                break;
        }
    }

    private void GenerateLevels()
    {
        // Clears any views already under parent before building, and marks the list generated so
        // ShowView skips this later.
        allTiers = new List<TierView>();
        RemoveAllChildren();
        isGenerate = true;
        for (int i = 0; i < LevelManager.Instance.levelsHolder.tiers.Count; i++)
        {
            TierView tv = Instantiate(tierPrefab, parent);
            allTiers.Add(tv);
            // Each tier gets its data and its zero-based position in the list.
            tv.SetData(LevelManager.Instance.levelsHolder.tiers[i], i);
        }
    }

    private void RemoveAllChildren()
    {
        // DestroyImmediate removes the child at once, so childCount falls on each pass; a deferred
        // Destroy would leave childCount unchanged and this loop would not end.
        while (parent.childCount > 0)
        {
            DestroyImmediate(parent.GetChild(0).gameObject);
        }
    }

    private void ShowParticleEffect(Vector3 pos)
    {
        // One shared particle system is moved to the given point and replayed.
        levelButtonParticles.transform.position = pos;
        levelButtonParticles.Play();
    }

    #region OnButtonClicks
    public void OnButtonClick_OpenChestView()
    {
        levelChestView.ShowView();
    }

    public void OnButtonClick_OpenChest()
    {
        LevelChestManager.Instance.OpenChest();
    }

    #endregion

    private IEnumerator WaitAndCall(float waitTime, Action actionToCall)
    {
        yield return new WaitForSeconds(waitTime);
        if (actionToCall != null)
        {
            actionToCall();
        }
    }

    private IEnumerator SetScrollAnimation(float targetPosition, float time = 0.5f)
    {
        // i runs from 0 to just past 1 in steps of deltaTime / time; Mathf.Lerp clamps it, so the
        // last frame lands exactly on targetPosition. With time 0.5 at 60 fps this takes about 30
        // frames.
        float i = 0;
        float tempPosition = scroll.verticalNormalizedPosition;
        while (i < 1.0f)
        {
            i += Time.deltaTime / time;
            scroll.verticalNormalizedPosition = Mathf.Lerp(tempPosition, targetPosition, i);
            yield return 0;
        }
    }

    private IEnumerator LevelChangeAnimation(Level prevLevel = null, Level currentLevel = null)
    {
        // Zero-based position of the current level inside its tier: with 10 levels per tier, level
        // 13 gives 2 and level 11 gives 0. Non-zero means the previous level is in the same tier;
        // zero means the player has just moved into a new tier.
        int levelIndexInTier = (DataManager.Instance.levelModeData.currentLevelNumber - 1) % LevelManager.LevelsPerTier;
        if (levelIndexInTier != 0)
        {
            // Input is blocked for the whole sequence, which starts after half a second.
            raycastBlocker.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            // tierIndex minus 1 reaches the tier being played in allTiers; prevLevel and
            // currentLevel are the buttons at positions index - 1 and index, e.g. 1 and 2 for
            // level 13.
            prevLevel = allTiers[LevelManager.Instance.currentTier.tierIndex - 1].tierLevels[levelIndexInTier - 1];
            currentLevel = allTiers[LevelManager.Instance.currentTier.tierIndex - 1].tierLevels[levelIndexInTier];
            float time = 0.3f;
            prevLevel.UpdateButton();
            prevLevel.SetLineProgress(1f);
            prevLevel.FadeDestroyGlow(time);
            // Steps run one after another: shrink the old marker, drain the old connecting line
            // from 1 to 0, then grow the new marker.
            yield return StartCoroutine(ScaleAnimation(prevLevel.imageCurrentlevel.transform, Vector3.one, Vector3.zero, time));
            yield return StartCoroutine(LineProgressCoroutine(prevLevel, time));
            yield return StartCoroutine(ScaleAnimation(currentLevel.imageCurrentlevel.transform, Vector3.zero, Vector3.one, time));
            // The 1.5x pulse is not awaited; the particles start 0.2 s into it.
            StartCoroutine(ScaleAnimationWithAnimationCurve(currentLevel.transform, Vector3.one, Vector3.one * 1.5f, 0.4f));
            yield return new WaitForSeconds(0.2f);
            ShowParticleEffect(currentLevel.transform.position);
            currentLevel.UpdateButton();
            currentLevel.FadeInstantiateGlow(time);
            yield return new WaitForSeconds(1.0f);
            // Runs once the glow has had a second to fade in, and only then is input released.
            currentLevel.OnLevelWithoutSound();
            raycastBlocker.SetActive(false);
        }
        else
        {
            raycastBlocker.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            // On a tier boundary the previous level is the last button of the tier at tierIndex -
            // 1, and the next is the first button of the following tier when one exists.
            prevLevel = allTiers[LevelManager.Instance.currentTier.tierIndex - 1].tierLevels[allTiers[LevelManager.Instance.currentTier.tierIndex - 1].tierLevels.Count - 1];
            if (LevelManager.Instance.currentTier.tierIndex < allTiers.Count)
            {
                currentLevel = allTiers[LevelManager.Instance.currentTier.tierIndex].tierLevels[0];
            }
            float time = 0.3f;
            prevLevel.UpdateButton();
            prevLevel.SetLineProgress(1f);
            prevLevel.FadeDestroyGlow(time);
            yield return StartCoroutine(ScaleAnimation(prevLevel.imageCurrentlevel.transform, Vector3.one, Vector3.zero, time));
            yield return StartCoroutine(LineProgressCoroutine(prevLevel, time));
            // When no following tier exists, currentLevel stays null and only the old level
            // animates.
            if (currentLevel != null)
            {
                yield return StartCoroutine(ScaleAnimation(currentLevel.imageCurrentlevel.transform, Vector3.zero, Vector3.one, time));
                StartCoroutine(ScaleAnimationWithAnimationCurve(currentLevel.transform, Vector3.one, Vector3.one * 1.5f, 0.4f));
                currentLevel.UpdateButton();
                currentLevel.FadeInstantiateGlow(time);
            }
            yield return new WaitForSeconds(0.5f);
            raycastBlocker.SetActive(false);
        }
    }

    private IEnumerator LineProgressCoroutine(Level levelButton, float time)
    {
        float t = 0;
        // rate is the fraction of the sweep done per second, so the loop lasts about time seconds.
        float rate = 1f / time;
        while (t < 1f)
        {
            t += rate * Time.deltaTime;
            levelButton.SetLineProgress(Mathf.Lerp(1, 0, t));
            yield return 0;
        }
        // Leaves the line at exactly 0 once the loop ends.
        levelButton.SetLineProgress(0);
    }

    private IEnumerator ScaleAnimation(Transform target, Vector3 fromScale, Vector3 toScale, float time)
    {
        // A null target ends the coroutine at once without doing anything.
        if (target != null)
        {
            // Activated first so a scale-up from zero is visible; a scale-down to zero deactivates
            // the object afterwards.
            target.gameObject.SetActive(true);
            float i = 0;
            while (i < 1.0f)
            {
                i += Time.deltaTime / time;
                target.localScale = Vector3.Lerp(fromScale, toScale, i);
                yield return 0;
            }

            if (toScale == Vector3.zero)
            {
                target.gameObject.SetActive(false);
            }
        }
    }

    private IEnumerator ScaleAnimationWithAnimationCurve(Transform target, Vector3 fromScale, Vector3 toScale, float time)
    {
        float i = 0;
        while (i < 1.0f)
        {
            i += Time.deltaTime / time;
            // The curve maps the elapsed fraction to a blend amount; Vector3.Lerp clamps that to
            // 0..1, so the scale stays between fromScale and toScale whatever the curve returns.
            target.localScale = Vector3.Lerp(fromScale, toScale, animationCurveOfScaling.Evaluate(i));
            yield return 0;
        }
    }
}

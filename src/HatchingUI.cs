/*
 * Shows the hatch screen for one egg in the tank. It displays a countdown to the egg's unlock time
 * measured against TimeValidator's real time, plus a progress slider, and swaps the watch-ad
 * button for the hatch button once that time has passed. Init selects the egg and enables the
 * component, and Update then refreshes the timer each frame until the egg is ready. Watching an ad
 * moves the unlock time earlier and redraws at once. Hatching picks a random character of the
 * egg's rarity, removes the egg from the tank and opens the unlock screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HatchingUI : MonoBehaviour
{
    //SINGLETON
    public static HatchingUI instance = null;

    [SerializeField] private Animator panelAnim;
    [SerializeField] private Text eggNameText, buttonText, timerText;
    [SerializeField] private Slider sliderHatchProgress;

    [SerializeField] private GameObject watchAdButton;
    [SerializeField] private GameObject hatchButton;
    [SerializeField] private GameObject backButton;

    [SerializeField, TextArea] private string timeLeftText;
    [SerializeField, TextArea] private string unlockingText;

    private float lastUpdateTime;
    private TimeSpan timeUntilUnlock;

    private Egg currentEgg;
    private Egg.Rarity unlockedRarity;
    private string charToUnlock;
    private bool isEggReady;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        backButton.SetActive(FTUEManager.instance.HasScreenAlreadyBeenShown(FtueScreenIDs.FTUE_HatchEgg_TapHatchButton.ToString()));
    }

    /// <summary>
    /// A null egg disables the component so Update stops running, and it clears the remaining time;
    /// the return value tells the caller whether an egg is being shown.
    /// </summary>
    public bool Init(Egg displayEgg)
    {
        if (displayEgg != null)
        {
            currentEgg = displayEgg;
            UpdateTimer();

            isEggReady = false;

            watchAdButton.SetActive(true);
            hatchButton.SetActive(false);

            // The localisation key is the rarity enum name followed by " Egg".
            eggNameText.text = LocManager.Instance.Get(LocManager.Categories.Menu, currentEgg.eggRarity + " Egg");

            this.enabled = true;
        }
        else
        {
            timeUntilUnlock = new TimeSpan();
            this.enabled = false;
        }

        return enabled;
    }

    private void Update()
    {
        //Stops updating when the egg is ready
        if (isEggReady)
        {
            return;
        }

        if ((Time.time - lastUpdateTime) > 1)
        {
            lastUpdateTime++;
        }

        UpdateTimer();
    }

    private void UpdateTimer()
    {
        // Remaining time is the unlock time minus TimeValidator's real time, not the device clock.
        timeUntilUnlock = currentEgg.unlockTime - TimeValidator.Instance.GetRealTime();

        Debug.Log("unlockTime=" + currentEgg.unlockTime);
        Debug.Log("GetRealTime=" + TimeValidator.Instance.GetRealTime());
        Debug.Log("TotalSeconds=" + timeUntilUnlock.TotalSeconds);

        if (timeUntilUnlock.TotalSeconds > 0)
        {
            // TimeSpan.Hours ranges from 0 to 23, so for waits of a day or more only the hours
            // beyond whole days are shown.
            timerText.text = timeUntilUnlock.Hours.ToString("00") + " : "
                           + timeUntilUnlock.Minutes.ToString("00") + " : "
                           + timeUntilUnlock.Seconds.ToString("00");

            LocManager.Instance.SetText(buttonText, LocManager.Categories.Menu, timeLeftText);

            //SLIDER
            float totalDurantionInSec = SettingsContainer.Get.unlockTimers[(int)currentEgg.eggRarity] * 60;
            float timeLeftInSec = (float)(currentEgg.unlockTime - TimeValidator.Instance.GetRealTime()).TotalSeconds;

            float progress = 1 - (timeLeftInSec / totalDurantionInSec);
            // Clamping keeps at least 5% of the bar filled. The slider snaps down when it is ahead
            // of the target and otherwise climbs at most 0.01 per call, so a large jump fills over
            // several frames.
            float clampedProgress = Mathf.Clamp(progress, 0.05f, 1f);

            if (sliderHatchProgress.value >= clampedProgress)
            {
                sliderHatchProgress.value = clampedProgress;
            }
            else
            {
                sliderHatchProgress.value = Mathf.MoveTowards(sliderHatchProgress.value, clampedProgress, 0.01f);
            }
        }
        else //Egg Is Ready
        {
            // Once this flag is set, Update returns early, so this branch runs once until Init is
            // called again.
            isEggReady = true;

            watchAdButton.SetActive(false);
            hatchButton.SetActive(true);

            timerText.text = "00 : 00 : 00";
            LocManager.Instance.SetText(buttonText, LocManager.Categories.Menu, unlockingText);
            sliderHatchProgress.value = 1f;
        }
    }

    //Used by WatchVideoAdButton - onClick
    public void SkipButtonAction()
    {
        // The ad is offered only while time remains. Its callback subtracts
        // minutesRemovedForWatchingAd from the egg's unlock time and redraws through UpdateTimer,
        // which switches to the hatch button if the remaining time is now zero or less.
        if (currentEgg != null && timeUntilUnlock.TotalSeconds > 0)
        {
            // Use the lambda action to allow ad callbacks.
            AdManager.ShowVideoAd("SkipButtonAction", () => {
                timeUntilUnlock = currentEgg.unlockTime - TimeValidator.Instance.GetRealTime();

                currentEgg.unlockTime = currentEgg.unlockTime.AddMinutes(-SettingsContainer.Get.minutesRemovedForWatchingAd);

                //Updates the timer straight away. (checks to see if it has updated the if statement)
                timeUntilUnlock = currentEgg.unlockTime - TimeValidator.Instance.GetRealTime();
                UpdateTimer();
            });
        }

        // The tank is saved on every press, including when no ad was requested.
        FishTank.instance.SaveTank();
    }

    //Used by Hatch button - onClick
    public void HatchButtonAction()
    {
        TimeValidator.Instance.TimeBasedAction(UnlockCharacter, true);
    }

    private void UnlockCharacter()
    {
        // A null result leaves the egg in the tank and the screen unchanged.
        charToUnlock = CharacterArtLoader.GetRandomCharacterToUnlock(currentEgg.eggRarity, out unlockedRarity);

        if (charToUnlock != null)
        {
            // Hatching marks this tutorial step as shown, and that flag also controls the back
            // button here and the pause button in HUD.
            if (!FTUEManager.instance.HasScreenAlreadyBeenShown(FtueScreenIDs.FTUE_HatchEgg_TapHatchButton.ToString()))
                FTUEManager.instance.SetScreenAsShown(FtueScreenIDs.FTUE_HatchEgg_TapHatchButton.ToString(), true);

            CharacterSelect.AddUnlockedCharacter(charToUnlock, unlockedRarity);

            // currentEgg is cleared after removal, so SkipButtonAction's null check ignores any
            // further presses.
            FishTank.instance.RemoveEgg(currentEgg);
            currentEgg = null;

            CharacterUnlock.instance.PopulateUnlockedCharacter(charToUnlock);
            PanelManager.Instance.DisableScreen(PanelID.MainNav);
            PanelManager.Instance.SwitchToScreen(PanelID.HatchScreen, PanelID.UnlockFish);

            UIEggScreen.instance.Init();
            Leaderboards.instance.PostAchievement(Achievement.HatchEgg, 100);

            AudioController.Play(SoundIDs.UI_EggHatch);
        }
    }

    /// <summary>
    /// Checks if it's able to hatch one of the eggs in the tank
    /// </summary>
    public bool IsEggReadyToHatch()
    {
        int count = FishTank.instance.GetEggCount();

        ///Checks for unlock time. Exits the loop when one egg is eligible
        for (int i = 0; i < count; i++)
        {
            // The shared timeUntilUnlock field is used as scratch, so after this call it holds the
            // time for the last egg checked rather than for the displayed egg.
            timeUntilUnlock = FishTank.instance.GetEgg(i).unlockTime - TimeValidator.Instance.GetRealTime();

            if (timeUntilUnlock.TotalSeconds <= 0)
            {
                return true;
            }
        }

        return false;
    }
}

/*
 * Runs the main menu. It shows the selected character's model, starts a game, opens the other menu
 * screens, shows one-off update popups and cycles cross-promotion popups. Awake moves the
 * inspector list of popup data into a dictionary keyed by promo type and then empties the list.
 * StartGame disables the play button first and returns early if the tap landed on the tank's ad
 * crab or came with the Escape key. Otherwise, it resets the game, hides the menu screens and
 * plays the intro sequence. OnMenuEnabled makes the play button pressable again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

[Serializable]
public class PopupData
{
    public CrossPromoType type;

    [Header("Sprite")]
    public Sprite popupSprite;
    [Header("Title Text")]
    public string titleText;
    [Header("Body Text")]
    public string bodyText;
    [Header("Button Text")]
    public string buttonText;
    [Header("Button URL")]
    public string url;
}

public class MainMenu : MonoBehaviour
{
    [SerializeField] private Transform fishHolder;
    private GameObject selectedCharArt;

    [Header("Cross Prmo Button Image")]
    public GameObject snowImage;
    public GameObject monkeyImage;

    private bool isSnow = false;

    
    private int currentCrossPromo = 0;
    public List<PopupData> allPopupData = new List<PopupData>();

    private Dictionary<CrossPromoType, PopupData> popupDictionary = new Dictionary<CrossPromoType, PopupData>();

    void Awake()
    {
        for (int i = 0; i < allPopupData.Count; i++)
        {
            // Dictionary.Add throws on a second entry with the same key, so each CrossPromoType
            // may appear only once in allPopupData.
            popupDictionary.Add(allPopupData[i].type, allPopupData[i]);
        }

        // After Awake, the popup data lives only in popupDictionary.
        allPopupData.Clear();
    }

    private void Start()
    {
        // An unknown or missing saved name falls back to the art of character 0.
        CharacterLoaderScriptable selectedCharacter = CharacterArtLoader.GetArtObj(PlayerPrefs.GetString("selectedCharacter"));

        if (selectedCharacter == null)
        {
            selectedCharacter = CharacterArtLoader.GetArtObj(0);
        }

        // The model is parented to fishHolder at 100 times scale and moved onto the UI layer.
        GameObject obj = Instantiate(selectedCharacter.artObj.characterArtLevels[0].meshParent, fishHolder);
        obj.transform.localScale = Vector3.one * 100f;
        IcyUtils.ChangeLayersRecursively(obj, LayerMask.NameToLayer("UI"));

        FishTank.instance.Toggle(true);
    }

    void SetCharArt(string name)
    {

        if (selectedCharArt != null)
        {
            Destroy(selectedCharArt);
        }
    }

    public void StartGame()
    {
        // The button is disabled before the checks, so an early return leaves it unpressable until
        // OnMenuEnabled runs.
        transform.Find("Btn Play").GetComponent<UnityEngine.UI.Button>().interactable = false;

        //Fix: ads will not show if the user taps on the add.
        //Check both if the adcrab has finished its anim intruction and if the input was detected on the fishtank side.
        if (FishTank.instance.IsAdCrabBlockingInput())
        {
            return;
        }

        // The touch position is converted into the tank camera's world space and tested against
        // the ad crab's collider.
        if (FishTank.instance.adCrabCollider.OverlapPoint(FishTank.instance.cam.ScreenToWorldPoint(InputHandler.GetTouchPos())))
        {
            return;
        }

        ///We're checking if it's trying to navigate to the game with the back button.
        ///Note: we cant res it back since the animation is off
        if (Input.GetKey(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Escape))
        {
            return;
        }

        // ResetGame clears the HUD experience and the health bar values through their
        // subscriptions before the intro starts.
        GameController.ResetGame();
        ScreenScroller.Instance.scrollEnabled = false;
        ScreenScroller.Instance.DisableAllScreens();

        PanelManager.Instance.DisableScreen(PanelID.MainNav);

        FishTank.instance.Toggle(false);
        IntroSequence.instance.Init();
        AudioController.Play(SoundIDs.Music_End);
        AudioController.Play(SoundIDs.Music_Crash);

        FTUEManager.instance.CompleteFTUEScreenIfNecessary();
    }

    public void OpenCharSelect()
    {
        PanelManager.Instance.SwitchToScreen(PanelID.MainMenu, PanelID.CharacterSelect);
        CharacterSelect.instance.Open();
    }

    public void OpenSettings()
    {
        PanelManager.Instance.SwitchToScreen(PanelID.MainMenu, PanelID.Settings);
    }

    public void OpenFishTank()
    {
        PanelManager.Instance.SwitchToScreen(PanelID.MainMenu, PanelID.FishTank);
    }

    public void OnMenuEnabled()
    {
        transform.Find("Btn Play").GetComponent<UnityEngine.UI.Button>().interactable = true;

        // -1 is returned when the key is missing, so the spooky popups and buff buttons appear
        // only once, and only after the egg-ready tutorial step has been shown.
        if (PlayerPrefs.GetInt("SpookyPopupsShown", -1) == -1)
        {
            if (FTUEManager.instance.HasScreenAlreadyBeenShown(FtueScreenIDs.FTUE_HatchEgg_EggReady.ToString()))
            {
                //pop ups
                PopupWindowUI.instance.PopupOrQueue(PopupWindowContainer.PopupIDs.SpookyUpdate1);
                PlayerPrefs.SetInt("SpookyPopupsShown", 1);

                PopupWindowUI.instance.PopupOrQueue(PopupWindowContainer.PopupIDs.SpookyUpdate2);

                HUD.instance.juniorBuffButton.SetActive(true);
                HUD.instance.seniorBuffButton.SetActive(true);
            }
        }
    }

    public void OpenCrossPromo()
    {
        //This is 1 and not 0, because cross promos begin at 1 and not 0!
        currentCrossPromo++;
        // The counter cycles 1, 2, 1, 2, starting at 1 on the first press.
        if (currentCrossPromo >= 3)
        {
            currentCrossPromo = 1;
        }

        switch ((CrossPromoType)currentCrossPromo)
        {
            // Each case shows the other promo's button image.
            case CrossPromoType.Monkey:

                monkeyImage.SetActive(false);
                snowImage.SetActive(true);
                break;
            case CrossPromoType.Ice:

                monkeyImage.SetActive(true);
                snowImage.SetActive(false);
                break;
        }

        Analytics.CustomEvent("Opened Cross Promotion");
        // The indexer throws KeyNotFoundException if popupDictionary lacks the current type.
        UIHandler.Instance.OpenCrossPromo(popupDictionary[(CrossPromoType)currentCrossPromo]);
        PopupWindowUI.instance.PopupOrQueue(PopupWindowContainer.PopupIDs.CrossPromo);

    }
}

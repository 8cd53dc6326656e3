/*
 * Drives the in-game HUD: an experience bar fed by Player.onEXPAdded, level-indexed fish icons
 * built from a character's art, the frenzy vignette, and the pause and buff-popup buttons. Awake
 * publishes the component as the static instance, and Start subscribes to the experience and
 * game-reset events. Update recomputes the bar fill each frame from the accumulated experience
 * against Player's experience curve. ResetXPBar runs on GameController.ResetGame and zeroes the
 * bar, level, experience and fish count. UpdateFishIcons must run before UpdateFishIcon, because
 * the latter shows and hides children by index among the icons the former creates.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
    //SINGLETON
    public static HUD instance = null;

    private int level = 0, experience = 0;
    private float currentSliderExp = 0, expProgression = 0;

    [SerializeField] private Image expSlider;
    [SerializeField] private Transform fishTransform;
    [SerializeField] private Text fishEatenText, scoreText;
    [SerializeField] private GameObject vignette;
    [SerializeField] private GameObject pauseButton;
    public GameObject seniorBuffButton, juniorBuffButton;
    public CountDownScript countDownScript;

    private int fishEaten = 0;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        Player.onEXPAdded += addXP;
        GameController.ResetGame += ResetXPBar;
    }

    private void OnEnable()
    {
        pauseButton.SetActive(FTUEManager.instance.HasScreenAlreadyBeenShown(FtueScreenIDs.FTUE_HatchEgg_TapHatchButton.ToString()));
    }

    private void Update()
    {
        // currentSliderExp eases toward experience by a step proportional to the remaining gap, so
        // it slows as it gets closer.
        currentSliderExp = Mathf.MoveTowards(currentSliderExp, experience, (experience - currentSliderExp) * Time.deltaTime);
        // Fill is the fraction of the current level's span on the curve: with curve values 100 at
        // level and 200 at level+1, experience 150 gives 0.5.
        expProgression = (experience - Player.instance.experienceCurve.Evaluate(level))
                         / (Player.instance.experienceCurve.Evaluate(level + 1) - Player.instance.experienceCurve.Evaluate(level));

        // Level advances at most once per frame, so a surplus large enough to pass several levels
        // is worked through over successive frames.
        if (expProgression >= 1)
        {
            level++;
        }

        expSlider.fillAmount = expProgression;
    }

    public void addXP(int xpToAdd)
    {
        experience += xpToAdd;
    }

    private void ResetXPBar()
    {
        expSlider.fillAmount = 0;
        currentSliderExp = 0;
        expProgression = 0;
        level = 0;
        experience = 0;
        fishEaten = 0;
        fishEatenText.text = "0";
    }

    /// <summary>
    /// Indices count children of fishTransform; an index at or beyond childCount is skipped rather
    /// than throwing.
    /// </summary>
    public void UpdateFishIcon(int oldLevel, int level)
    {
        //Disabled the icon for the old level (if there is any)
        if (oldLevel < fishTransform.childCount)
        {
            fishTransform.GetChild(oldLevel).gameObject.SetActive(false);
        }
        //Enabled the icon for the current level (if there is any)
        if (level < fishTransform.childCount)
        {
            fishTransform.GetChild(level).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Updates fish icons for the current character
    /// </summary>
    public void UpdateFishIcons(CharacterArt artObj)
    {
        //Destroys the old icons
        int count = fishTransform.childCount;

        // Children are removed from the last index down, and DestroyImmediate detaches them at
        // once, so the new icons appended below take indices from 0 upward.
        for (int c = 0; c < count; c++)
        {
            DestroyImmediate(fishTransform.GetChild(count - c - 1).gameObject);
        }

        //Sets new ones
        count = artObj.characterArtLevels.Length;

        for (int i = 0; i < count; i++)
        {
            // Each art level's mesh is copied under fishTransform, moved onto the UI layer and
            // left hidden; child index i matches art level i, which UpdateFishIcon relies on.
            GameObject obj = Instantiate(artObj.characterArtLevels[i].meshParent);
            obj.transform.SetParent(fishTransform);

            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            IcyUtils.ChangeLayersRecursively(obj, LayerMask.NameToLayer("UI"));
            obj.SetActive(false);

            obj.transform.SetAsLastSibling();

            obj.name = "Art Level - " + i.ToString();
        }
    }

    public void Pause()
    {
        GameController.currentState = GameStates.Pause;
        PanelManager.Instance.SwitchToScreen(PanelID.Game, PanelID.Pause);
    }

    public void ToggleFrenzy(bool status)
    {
        vignette.SetActive(status);
    }

    public void SeniorBuffBtnClick()
    {
        FindObjectOfType<BuffScript>().ShowSeniorBuffPopups();
    }

    public void JuniorBuffBtnClick()
    {
        FindObjectOfType<BuffScript>().ShowJuniorBuffPopups();
    }
}

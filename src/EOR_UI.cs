/*
 * Drives the end-of-round screen. Init banks the round's score into egg experience and sets up the
 * banners, the slider and the character art. StartScoreTick then runs a coroutine that animates
 * the score draining into the egg bar while the character shrinks back through its art levels.
 * Each navigation method either restarts the game or hides this screen, re-enables the fish tank
 * and main navigation, picks a scroller panel and sets the game state to Menu. Init and
 * ApplyScores share expOnEnter, artObj and scaleVal, so Init must run before StartScoreTick.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class EOR_UI : MonoBehaviour {

	/// <summary>
	/// Singleton reference set by the first instance to wake; later instances leave it unchanged.
	/// </summary>
	public static EOR_UI instance = null;

	bool inputEnabled = true;

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		// Seeds the gameNum counter read by IsShowInsert with 1 on first launch.
		if(!PlayerPrefs.HasKey("gameNum"))
			PlayerPrefs.SetInt("gameNum", 1);
    }

	[SerializeField]
	Transform fishContainer;
	[SerializeField]
	Transform tankButtonCharacterContainer;

	[Header("Score")]
	[SerializeField]
	GameObject scoreBanner;
	[SerializeField]
	Text scoreBannerText;
	[SerializeField]
	Text hiScoreText;
	[SerializeField]
	GameObject hiscoreBanner;
	[SerializeField]
	Text hiScoreBannerText;
	[SerializeField]
	Text expText;
	[SerializeField]
	float timeBetweenScoreTicks;
	[SerializeField]
	AnimationCurve depleteScaleCurve;
	[SerializeField]
	AnimationCurve eggExpFillBiasCurve;

	[Header("Egg Progress")]
	[SerializeField]
	Slider expSlider;
	[SerializeField]
	Animator eggProgressAnimator;
	[SerializeField]
	Button hatchButton;
	[SerializeField]
	GameObject hatchNotification;
	[SerializeField]
	GameObject fishTankNotification;
	[SerializeField]
	Button backButton;

	[Header("PFX")]
	[SerializeField]
	Animator burstAnimator;
	[SerializeField]
	Transform evoPFXContainer;
	[SerializeField]
	ParticleSystem evoPFX;
	[SerializeField]
	ParticleSystem finalEvoPFX;

	// Internal vars
	float scoreIncreaseTimer = 0.0f;
	float fishEatenIncreaseTimer = 0.0f;

	/// <summary>
	/// Experience value shown during the drain animation; ApplyScores copies it into expOnEnter
	/// when it finishes.
	/// </summary>
	int currentEXP;
	/// <summary>
	/// EggEXP read before Init adds this round's score; the start point of the fill animation.
	/// </summary>
	int expOnEnter;

	/// <summary>
	/// Cached instance of the selected character's art, reused across rounds and rebuilt by Init
	/// when its name differs from the selected character key.
	/// </summary>
	CharacterArt artObj = null;

	int score;
	int hiscore;
	int fishEaten;
	float scaleVal;

    int gameNum;
    public void OnEnable()
    {
        // RestartGame disables this button on press; re-enabling it here makes it usable again
        // each time the screen is shown.
        transform.Find("Content").Find("Btn Play").GetComponent<Button>().interactable = true;
        Debug.Log("Enabling EOR");
    }
    
	public void RestartGame()
	{
        // Disabled before the inputEnabled check, so the button turns off even when input is
        // blocked.
        transform.Find("Content").Find("Btn Play").GetComponent<Button>().interactable = false;
        if (inputEnabled)
		{
			GameController.ResetGame();
			FishTank.instance.Toggle(false);
			PanelManager.Instance.NavigateBack();
			// Stops a running ApplyScores coroutine so it no longer writes to this screen's UI.
			StopAllCoroutines();
			AudioController.Play("UI_Select");
			Panel panel = GetComponentInParent<Panel>();

			if(panel == null)
			{
				throw new UnityEngine.UnityException("Can't find Panel component anywhere above '" + gameObject.name + "' in the hierarchy");
            }

			// Switches from whichever panel contains this screen to the game panel.
			PanelManager.Instance.SwitchToScreen(panel.id, PanelID.Game);
		}
	}

	public void ReturnToMenu()
	{
		if (inputEnabled)
		{
			// Same sequence as the other Return methods; they differ only in camera position,
			// scroller panel and sound clip.
			PanelManager.Instance.DisableScreen(PanelID.EOR);
			FishTank.instance.Toggle(true);
			FishTank.instance.SetFishtankCamera(CameraPositions.MainMenu);
			PanelManager.Instance.EnableScreen(PanelID.MainNav);
			ScreenScroller.Instance.SetCurrentPanel(PanelID.MainMenu);
			ScreenScroller.Instance.scrollEnabled = true;
			GameController.currentState = GameStates.Menu;
			StopAllCoroutines();
			AudioController.Play("UI_Select_T");
		}
	}

	public void ReturnToFishTank()
	{
		if (inputEnabled)
		{
			PanelManager.Instance.DisableScreen(PanelID.EOR);
			FishTank.instance.Toggle(true);
			FishTank.instance.SetFishtankCamera(CameraPositions.Fishtank);
			PanelManager.Instance.EnableScreen(PanelID.MainNav);
			ScreenScroller.Instance.SetCurrentPanel(PanelID.FishTank);
			ScreenScroller.Instance.scrollEnabled = true;
			GameController.currentState = GameStates.Menu;
			StopAllCoroutines();
			AudioController.Play("UI_Select");
		}
	}

	public void ReturnToHatch()
	{
		if (inputEnabled)
		{
			PanelManager.Instance.DisableScreen(PanelID.EOR);
			FishTank.instance.Toggle(true);
			FishTank.instance.SetFishtankCamera(CameraPositions.Eggs);
			PanelManager.Instance.EnableScreen(PanelID.MainNav);
			ScreenScroller.Instance.SetCurrentPanel(PanelID.Egg);
			ScreenScroller.Instance.scrollEnabled = true;
			GameController.currentState = GameStates.Menu;
			StopAllCoroutines();
			AudioController.Play("UI_Select");
		}
	}

	public void ReturnToCharacterSelect()
	{
		if (inputEnabled)
		{
			PanelManager.Instance.DisableScreen(PanelID.EOR);
			FishTank.instance.Toggle(true);
			FishTank.instance.SetFishtankCamera(CameraPositions.Feed);
			PanelManager.Instance.EnableScreen(PanelID.MainNav);
			ScreenScroller.Instance.SetCurrentPanel(PanelID.CharacterSelect);
			ScreenScroller.Instance.scrollEnabled = true;
			GameController.currentState = GameStates.Menu;
			StopAllCoroutines();
			AudioController.Play("UI_Select");
		}
	}

	public void SetButtonsEnabledForFTUE(bool Enabled)
	{
		backButton.interactable = Enabled;
		hatchButton.interactable = Enabled;
	}

	public void Init(bool FTUELaunch = false)
	{
		int evoLevel = Player.instance.GetEvoLevel();

		// At evolution level 9 or higher the bonus is the round score times eggXPBonus, truncated
		// to int; e.g. a score of 200 with a bonus of 0.5 adds 100, so score becomes 300.
		int bonusXP = (int)(evoLevel >= 9 ? (Inventory.Currencies.Get(Inventory.CurrencyTypes.CurrentScore) * SettingsContainer.Get.eggXPBonus) : 0);

		int eggEXPMax = Inventory.Currencies.Get(Inventory.CurrencyTypes.EggEXP_Max);

		expOnEnter = Inventory.Currencies.Get(Inventory.CurrencyTypes.EggEXP);

		score = Inventory.Currencies.Get(Inventory.CurrencyTypes.CurrentScore) + bonusXP;

		hiscore = Inventory.Currencies.Get(Inventory.CurrencyTypes.HiScore);

		// The hi-score and the egg experience are both credited with the bonus; FTUE launches skip
		// the hi-score update and the egg-ready tutorial check.
		if (!FTUELaunch && score > hiscore)
        {
            Inventory.Currencies.Set(Inventory.CurrencyTypes.HiScore, score);

        }
		// EggEXP is added to and then clamped back to EggEXP_Max; e.g. 900 stored, max 1000 and
		// score 300 gives 1200, stored as 1000.
		Inventory.Currencies.Add(Inventory.CurrencyTypes.EggEXP, score);

		int expAfter = Inventory.Currencies.Get(Inventory.CurrencyTypes.EggEXP);

		if (expAfter > eggEXPMax)
		{
			Inventory.Currencies.Set(Inventory.CurrencyTypes.EggEXP, eggEXPMax);
		}

		// ShowScreenIfNecessary is called for its effect; its result leads to nothing here.
		if (!FTUELaunch && FTUEManager.instance.ShowScreenIfNecessary("FTUE_HatchEgg_EggReady"))
		{
			
		}

		scoreBannerText.text = score.ToString();
		// hiscore still holds the value read before this round, so both labels show the previous
		// record.
		hiScoreText.text = hiscore.ToString();
		hiScoreBannerText.text = hiscore.ToString();
		// The slider and text start at the pre-round experience; ApplyScores animates them to the
		// new value.
		expSlider.value = eggExpFillBiasCurve.Evaluate(Mathf.Clamp01(expOnEnter / (float)eggEXPMax));
		expText.text = Mathf.Clamp(expOnEnter, 0, eggEXPMax) + "/" + eggEXPMax.ToString();

		hiscoreBanner.SetActive(false);
		scoreBanner.SetActive(true);

		// Instantiates the selected character's art under fishContainer on first use, or rebuilds
		// it when the cached object's name differs from the stored selection, and moves it to this
		// screen's layer.
		if (artObj == null) {
			artObj = Instantiate(CharacterArtLoader.GetSelectedCharacter().artObj.gameObject, fishContainer, false).GetComponent<CharacterArt>();
			IcyUtils.ChangeLayersRecursively(artObj.gameObject, gameObject.layer);
		}
		// Check to see if the current character art is correct
		else if (artObj.name != PlayerPrefs.GetString ("selectedCharacter")) {
			Destroy (artObj.gameObject);
			artObj = Instantiate(CharacterArtLoader.GetSelectedCharacter().artObj.gameObject, fishContainer, false).GetComponent<CharacterArt>();
			IcyUtils.ChangeLayersRecursively(artObj.gameObject, gameObject.layer);
		}
		// Set progression to uneaten state
		for(int i = 0; i < artObj.characterArtLevels.Length; i++)
		{
			artObj.characterArtLevels[i].artGO.SetActive(false);
		}
		artObj.characterArtLevels[Player.instance.level].artGO.SetActive(true);

		// The scale starts at the player's progress toward the level cap, e.g. level 3 of 6
		// evaluates the curve at 0.5.
		scaleVal = depleteScaleCurve.Evaluate(Player.instance.level / (float)Player.instance.GetLevelCap());
		artObj.transform.localScale = Vector3.one * scaleVal;

		PopulateTankButtonCharacter();

        RateUsPanel.instance.PlaythroughComplete();
    }

    /// <summary>
    /// A score of 50 or more always shows the insert. Below that, the stored counter is incremented
    /// and stored again. The insert shows while the stored value is 3 or less, and the stored counter is
    /// then reset to 0.
    /// </summary>
    public void IsShowInsert(int score)
    {
        Debug.Log("--gameNum--" + PlayerPrefs.GetInt("gameNum"));
        // A stored counter above 3 is reset to 0 and saved first. E.g. stored 1 with score 20: the
        // counter becomes 2, which is 3 or less, so the insert shows and the counter returns to 0.
        if (PlayerPrefs.GetInt("gameNum") > 3)
        {
            PlayerPrefs.SetInt("gameNum", 0);
            PlayerPrefs.Save();
        }
            
        if (score >= 50)
        {
            Debug.Log("ShowInsert-------score>50");
            InteractiveManager.Instance.show_insert();
        }
        else
        {
            gameNum = PlayerPrefs.GetInt("gameNum")+1;
            PlayerPrefs.SetInt("gameNum", gameNum);
            if (PlayerPrefs.GetInt("gameNum") <= 3)
            {
                Debug.Log("ShowInsert-------gameNum> 3");
                InteractiveManager.Instance.show_insert();

                PlayerPrefs.SetInt("gameNum", 0);
                PlayerPrefs.Save();
            }

        }
    }

	public void StartScoreTick()
	{
		// Requires Init to have run, since ApplyScores starts from expOnEnter and animates artObj.
		StartCoroutine(ApplyScores());
	}

	public void PopulateTankButtonCharacter()
	{
		// childCount is read once; Unity's Destroy takes effect at the end of the frame, so child
		// indices stay valid throughout the loop.
		int childCount = tankButtonCharacterContainer.childCount;
		// clear existing
		for (int i = 0; i < childCount; i++) {
			Destroy (tankButtonCharacterContainer.GetChild (i).gameObject);
		}
		// Falls back to character index 0 when the stored key matches no character.
		CharacterLoaderScriptable selectedCharacter = CharacterArtLoader.GetArtObj(PlayerPrefs.GetString("selectedCharacter"));
		// If not found/not set, load the first character
		if(selectedCharacter == null)
		{
			selectedCharacter = CharacterArtLoader.GetArtObj(0);
		}

		// Uses the mesh of the first art level, scaled by 100 and moved to the UI layer.
		GameObject charArt = Instantiate(selectedCharacter.artObj.characterArtLevels[0].meshParent, tankButtonCharacterContainer);
		charArt.transform.localScale = Vector3.one * 100.0f;
		IcyUtils.ChangeLayersRecursively(charArt, LayerMask.NameToLayer("UI"));
	}

	/// <summary>
	/// Over scoreCountTime seconds, experience lerps from expOnEnter to newExp, the score banner
	/// counts down from the round score to 0, and the character's scale and art level fall from the
	/// player's level toward zero.
	/// </summary>
	IEnumerator ApplyScores()
	{
		scoreIncreaseTimer = 0.0f;
		fishEatenIncreaseTimer = 0.0f;

		int eggXP = Inventory.Currencies.Get(Inventory.CurrencyTypes.EggEXP);

		int maxEggXP = Inventory.Currencies.Get(Inventory.CurrencyTypes.EggEXP_Max);

		int currentScore = Inventory.Currencies.Get(Inventory.CurrencyTypes.CurrentScore);

		float scoreCountTime = 0.0f;

		// Scores under 50 always take half a second; larger ones take timeBetweenScoreTicks per
		// point, capped at one second, e.g. 0.005 × 120 = 0.6 s.
		if(currentScore < 50)
		{
			scoreCountTime = 0.5f;
		}
		else
		{
			scoreCountTime = Mathf.Clamp(timeBetweenScoreTicks * currentScore, 0.0f, 1.0f);
		}

		int scoreTextVal = 0;

		int currentArtLevel = Player.instance.level;

		int evoLevel = Player.instance.GetEvoLevel();

		// Recomputes the bonus the same way as Init, so newExp equals the clamped EggEXP that Init
		// stored while CurrentScore and eggXPBonus are unchanged.
		int bonusXP = (int)(evoLevel >= 9 ? (Inventory.Currencies.Get(Inventory.CurrencyTypes.CurrentScore) * SettingsContainer.Get.eggXPBonus) : 0);

		var newExp = Mathf.Clamp(expOnEnter + Inventory.Currencies.Get(Inventory.CurrencyTypes.CurrentScore) + bonusXP, 0, maxEggXP);

		// The hatch notification shows only when some rarity still has characters left and either
		// an egg is already ready or this round fills the bar.
		var shouldShowHatchNotif = CharacterArtLoader.GetRarityHasRemainingCharacter(Egg.Rarity.Common) || CharacterArtLoader.GetRarityHasRemainingCharacter(Egg.Rarity.Rare) || CharacterArtLoader.GetRarityHasRemainingCharacter(Egg.Rarity.Epic) || CharacterArtLoader.GetRarityHasRemainingCharacter(Egg.Rarity.Spooky);
		hatchNotification.SetActive(shouldShowHatchNotif && (HatchingUI.instance.IsEggReadyToHatch() || newExp >= maxEggXP));

		fishTankNotification.SetActive(FishTank.instance.IsChestFull());

		// A round with no score skips the animation and effects.
		if(Inventory.Currencies.Get(Inventory.CurrencyTypes.CurrentScore) > 0)
		{

			evoPFX.Play();

			AudioController.Play("UI_EOR_Burst");

			// Play eggXP fill animation
			eggProgressAnimator.SetBool("Filling", (eggXP < maxEggXP));

			// Runs once per frame until the timer passes scoreCountTime; tVal rises to 1 and
			// drives every interpolation below.
			while(scoreCountTime > scoreIncreaseTimer)
			{
				scoreIncreaseTimer += Time.deltaTime;
				float tVal = Mathf.Clamp01(scoreIncreaseTimer / scoreCountTime);
				currentEXP = Mathf.FloorToInt(Mathf.Lerp(expOnEnter, newExp, tVal));

				float prevFillAmount = expSlider.value;

				var newFillAmount = currentEXP / (float)maxEggXP;

				expSlider.value = eggExpFillBiasCurve.Evaluate(newFillAmount);
				expText.text = currentEXP.ToString() + "/" + maxEggXP.ToString();
				// The score banner counts down: with currentScore 200 and tVal 0.25 it shows 150.
				scoreTextVal = Mathf.FloorToInt(currentScore * (1.0f - tVal));
				scoreBannerText.text = scoreTextVal.ToString();

				AudioController.Play("UI_ScoreTick");

				// Evolve/art level down
				scaleVal = depleteScaleCurve.Evaluate(Player.instance.level / (float)Player.instance.GetLevelCap() * (1.0f - tVal));
				// The art level steps down as tVal grows, e.g. level 4 at tVal 0.5 gives 2.
				// EnableOnlyArtForLevel receives newLevel + 1, and finalEvoPFX plays when the
				// level changes to 1.
				int newLevel = Mathf.FloorToInt(Player.instance.level * (1.0f - tVal));
				if(newLevel != currentArtLevel)
				{
					artObj.EnableOnlyArtForLevel(newLevel + 1);
					if(newLevel == 1)
					{
						finalEvoPFX.Play();
					}
					currentArtLevel = newLevel;
				}
				artObj.transform.localScale = Vector3.one * scaleVal;

				// A burst plays on any frame where the slider value drops while the egg is not
				// full.
				if(prevFillAmount > expSlider.value && eggXP < maxEggXP)
				{
					burstAnimator.Play("Burst_In", 0, 0.0f);
				}

				yield return null;
			}

			eggProgressAnimator.SetBool("Filling", false);

			evoPFX.Stop();
		}

		// Carries the displayed experience into the next round's starting value.
		expOnEnter = currentEXP;
	}
}

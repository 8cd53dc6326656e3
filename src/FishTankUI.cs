/*
 * Drives the fish tank menu: the tank level display, the upgrade purchase and its overlay, the
 * treasure chest counter and the tank skin shop. RefreshUI reads the tank level from FishTank to
 * choose which description, button label and level nodes show. It also looks up the upgrade cost
 * that PurchaseUpgrade charges, so it must run before a purchase. Skins are tracked in PlayerPrefs
 * as OwnedFishTankSkin_ keys plus one ActiveFishTankSkin index; in that index and in
 * skinBeingPreviewed, -1 means none.
 */
using UnityEngine;
using UnityEngine.UI;

public class FishTankUI : MonoBehaviour {

	/// <summary>
	/// Set on every Awake, so the last instance to wake is the one referenced.
	/// </summary>
	public static FishTankUI instance;
	public static int skinBeingPreviewed = -1;

	[Header("References")]
	[SerializeField]
	private GameObject[] fishtankLevelNodes;
	[SerializeField]
	private GameObject[] descriptionLevels;
	[SerializeField]
	private GameObject[] buttonLabelLevels;
	[SerializeField]
	private TankSkinButton[] tankSkinButtons;
	[SerializeField]
	private Text costLabel;
	[SerializeField]
	private Text treasureChestCoinCount;
    [SerializeField]
    private Text fishCountText;
    [SerializeField]
    private Text coinPerMinText;
	[SerializeField]
	private GameObject fishtankLevelUpOverlay;
	[SerializeField]
	private Button unlockButton;
	[SerializeField]
	private Text tankLevelText;
	[SerializeField]
	private Animator upgradePanel;
	[SerializeField]
	private Animator previewPanel;
	[SerializeField]
	private Text skinNameText;
	[SerializeField]
	private Text skinPriceText;

	int costToUpgrade;
	[SerializeField]
	private float expDecayTime = 5.0f;

	private void Awake()
	{
		instance = this;
        RefreshUI();
	}

	public void Init()
	{
		// The unlock button is interactable only when egg experience has reached its maximum.
		if(Inventory.Currencies.Get(Inventory.CurrencyTypes.EggEXP) >= Inventory.Currencies.Get(Inventory.CurrencyTypes.EggEXP_Max))
		{
			unlockButton.interactable = true;
		}
		else
		{
			unlockButton.interactable = false;
		}

		SetFishtankLevelNodes();
	}

	private void SetFishtankLevelNodes()
	{
		for(int i = 0; i < fishtankLevelNodes.Length; i++)
		{
			// Nodes up to and including the tank level show; at tank level 0 one node shows and
			// the label reads LEVEL 1.
			fishtankLevelNodes[i].SetActive((i <= FishTank.instance.GetTankLevel()));
		}
		LocManager.Instance.SetText(tankLevelText, LocManager.Categories.Menu, "LEVEL " + (FishTank.instance.GetTankLevel() + 1), null);
	}

	public void TurnOffFishTank()
	{
		PanelManager.Instance.ReturnToScreen(PanelID.MainMenu);
	}
	
	public void OpenHatchUI()
	{
		PanelManager.Instance.SwitchToScreen(PanelID.FishTank, PanelID.Egg);
	}

	public void RefreshUI()
	{
		int tankLevel = FishTank.instance.GetTankLevel();

		for(int i = 0; i < descriptionLevels.Length; i++)
		{
			descriptionLevels[i].SetActive(tankLevel == i);
		}

		// At or past the last labelled level the unlock button is hidden.
		if(tankLevel >= buttonLabelLevels.Length)
		{
			unlockButton.gameObject.SetActive(false);
		}
		else
		{
			for(int i = 0; i < buttonLabelLevels.Length; i++)
			{
				buttonLabelLevels[i].SetActive(tankLevel == i);
			}

			unlockButton.gameObject.SetActive(true);
		}

		// tankUpgradeCosts must have an entry for the current level, including the top level where
		// the button is hidden.
		costToUpgrade = SettingsContainer.Get.tankUpgradeCosts[tankLevel];
		costLabel.text = costToUpgrade.ToString();
        
		SetFishtankLevelNodes();
		FishTank.instance.UpdateActiveChest();
        coinPerMinText.text = FishTank.instance.GetCoinsPerMinute().ToString();
        fishCountText.text = CharacterSelect.UnlockedCharacterCount.ToString() + "/" + CharacterArtLoader.Count;

		for(int i = 0; i < tankSkinButtons.Length; i++)
		{
			tankSkinButtons[i].UpdateButtonStatus(i);
		}
	}

	public void PurchaseUpgrade()
	{
		// Upgrades only when Subtract deducts the cost; the main nav and currency screens stay
		// hidden until DisableLevelUpOverlay restores them.
		if (Inventory.Currencies.Subtract(Inventory.CurrencyTypes.Coins, costToUpgrade))
		{
			FishTank.instance.LevelUp();

            PanelManager.Instance.DisableScreen(PanelID.MainNav);
            PanelManager.Instance.DisableScreen(PanelID.Currency);

            fishtankLevelUpOverlay.SetActive(true);
			AudioController.Play("UI_Upgrade");
			Leaderboards.instance.PostAchievement(Achievement.UpgradeTank, 100);
		}
	}

	public void DisableLevelUpOverlay()
	{
		PanelManager.Instance.EnableScreen(PanelID.MainNav);
		PanelManager.Instance.EnableScreen(PanelID.Currency);

		fishtankLevelUpOverlay.SetActive(false);
	}

	public void UpdateChestUI(int currentCoins, int maxCoins)
	{
		// Clamps only the displayed count, e.g. 120 with a max of 100 shows 100/100.
		currentCoins = Mathf.Clamp(currentCoins, 0, maxCoins);
		treasureChestCoinCount.text = currentCoins.ToString() + "/" + maxCoins.ToString();
	}

	public void PreviewSkin(int _index)
	{
		skinBeingPreviewed = _index;
		skinNameText.text = LocManager.Instance.Get(LocManager.Categories.Menu, tankSkinButtons[_index].name);
		skinPriceText.text = tankSkinButtons[_index].cost.ToString();
		FishTank.instance.Toggle(true);
		upgradePanel.Play("Off");
		previewPanel.Play("On");
	}

	public void CancelPreview()
	{
		// Does nothing when no preview is active.
		if(skinBeingPreviewed >= 0)
		{
			skinBeingPreviewed = -1;
			FishTank.instance.Toggle(true);
			upgradePanel.Play("On");
			previewPanel.Play("Off");
		}
	}

	public void UpdateSkinButtons()
	{
		for(int i = 0; i < tankSkinButtons.Length; i++)
		{
			tankSkinButtons[i].UpdateButtonStatus(i);
		}
	}

	public void ToggleSkin()
	{
		// Ignores indexes outside tankSkinButtons.
		if(skinBeingPreviewed >= 0 && tankSkinButtons.Length > skinBeingPreviewed)
		{
			tankSkinButtons[skinBeingPreviewed].Press(skinBeingPreviewed);
		}
	}

	public void ToggleSkin(int _index)
	{
		if(_index >= 0 && tankSkinButtons.Length > _index)
		{
			tankSkinButtons[_index].Press(_index);
		}
	}

	[System.Serializable]
	public class TankSkinButton
	{
		// data
		public string name;
		public bool isAvailableForPurchase;
		public int cost;
		// buttons we need to show/hide based on if it is owned & equipped
		public GameObject purchaseButton;
		public GameObject ownedButton;
		public GameObject equipButton;
		public GameObject unequipButton;
		// references we need to update the text on
		public Text[] nameReferences;

		bool isOwned;
		bool isEquipped;

		/// <summary>
		/// Recomputes the owned and equipped flags from PlayerPrefs; Press relies on the isOwned
		/// value from the last call.
		/// </summary>
		public void UpdateButtonStatus(int _index)
		{
			isEquipped = false;
			// Any value stored under the key counts as owned.
			isOwned = PlayerPrefs.HasKey("OwnedFishTankSkin_" + _index.ToString());
			isEquipped = PlayerPrefs.GetInt("ActiveFishTankSkin", -1) == _index;
			// Hide purchase if owned, else show it
			purchaseButton.SetActive(!isOwned);
			// Show owned if owned, else hide it
			ownedButton.SetActive(isOwned);
			// Show equip if not equipped and owned, else hide it
			equipButton.SetActive(!isEquipped && isOwned);
			// Show unequip if equipped and owned, else hide it
			unequipButton.SetActive(isEquipped && isOwned);
			for(int i = 0; i < nameReferences.Length; i++)
			{
				nameReferences[i].text = LocManager.Instance.Get(LocManager.Categories.Menu, name);
			}
		}

		public void Press(int _index)
		{
			// A successful purchase marks the skin owned, equips it unless it was recorded as
			// equipped, and ends any preview.
			if (!isOwned)
			{
				if (Inventory.Currencies.Subtract(Inventory.CurrencyTypes.Coins, cost))
				{
					PlayerPrefs.SetInt("OwnedFishTankSkin_" + _index, 1);
					PlayerPrefs.SetInt("ActiveFishTankSkin", isEquipped ? -1 : _index);
					FishTank.instance.Toggle(true);
					FishTankUI.instance.CancelPreview();
				}
			}
			else
			{
				// An owned skin toggles: pressing the equipped skin sets the active index to -1,
				// and pressing any other equips it.
				isEquipped = PlayerPrefs.GetInt("ActiveFishTankSkin", -1) == _index;
				PlayerPrefs.SetInt("ActiveFishTankSkin", isEquipped ? -1 : _index);
				FishTank.instance.Toggle(true);
			}
			// Refreshes every button, since equipping one skin unequips the others.
			FishTankUI.instance.UpdateSkinButtons();
		}
	}
}

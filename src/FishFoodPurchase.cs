/*
 * Sells a configured bundle of fish food for coins. It buys only as much as fits under
 * FishFood_Max and charges the per-unit price for that amount. Awake fills the quantity and price
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class FishFoodPurchase : MonoBehaviour {

	[SerializeField]
	private int fishFoodToBuy;
	[SerializeField]
	private int costInCoins; // for a full order
	[Header("References")]
	[SerializeField]
	private Text descriptionText;
	[SerializeField]
	private Text coinsText;

	private void Awake()
	{
		if(descriptionText)
		{
			descriptionText.text = fishFoodToBuy.ToString();
		}
		coinsText.text = costInCoins.ToString();
	}

	public void Purchase()
	{
		var fishFoodMax = Inventory.Currencies.Get(Inventory.CurrencyTypes.FishFood_Max);

		var currentFood = Inventory.Currencies.Get(Inventory.CurrencyTypes.FishFood);
		var maxSpend = fishFoodMax - currentFood;
		int purchasableFood = Mathf.Min(maxSpend, fishFoodToBuy);
		// No room left means the stock is already full, so the popup reports max/max.
		if(purchasableFood == 0)
		{
			PopupWindowUI.instance.PopupOrQueue(new PopupMessageBase.PopupInfo("Purchase Failed", null, "You already have " + fishFoodMax + "/" + fishFoodMax + " FISH FOOD", "Okay!", PopupWindowContainer.PopupIDs.SingleOption, null, null));
			return;
		}

		// The price is prorated: 10 food for 50 coins costs 5 per unit, so with room for only 4
		// the charge is 20. Fractional totals are truncated by the int cast.
		float costPerFood = costInCoins / (float)fishFoodToBuy;

		// Subtract reports whether the coins were deducted; food is added only on success.
		var canPurchase = Inventory.Currencies.Subtract(Inventory.CurrencyTypes.Coins, (int)(purchasableFood * costPerFood));

		if(canPurchase)
		{
			PopupWindowUI.instance.PopupOrQueue(new PopupMessageBase.PopupInfo("Purchase Successful", null, "Purchased " + purchasableFood + " FISH FOOD", "Okay!", PopupWindowContainer.PopupIDs.SingleOption, null, null));
			var newVal = Inventory.Currencies.Get(Inventory.CurrencyTypes.FishFood) + purchasableFood;
			var newMax = Inventory.Currencies.Get(Inventory.CurrencyTypes.FishFood_Max);
			
		Debug.Log(Inventory.Currencies.Get(Inventory.CurrencyTypes.FishFood_Max));
			// The new total is clamped to FishFood_Max, which is read again after the deduction.
			if(newVal > newMax)
			{
				Inventory.Currencies.Set(Inventory.CurrencyTypes.FishFood, newMax);
			}
			else
			{
				Inventory.Currencies.Set(Inventory.CurrencyTypes.FishFood, newVal);
			}
		}
		else
		{
			Debug.LogError("Can't afford " + fishFoodToBuy +" fish food, and this is not currently handled", gameObject);
		}
	}
}

/*
 * Lets an egg purchase go through only while its rarity still has characters left to obtain;
 * otherwise it shows a failure popup and plays a fail sound.
 */
using UnityEngine;

public class EggIAPPurchaseButton : IAPPurchaseButton {

	[SerializeField]
	private Egg.Rarity rarity;

	public override void PurchaseIAP()
	{
		if(CharacterArtLoader.GetRarityHasRemainingCharacter(rarity))
		{
			base.PurchaseIAP();
		}
		else
		{
			PopupWindowUI.instance.PopupOrQueue(new PopupMessageBase.PopupInfo("Failed", null, "You already own all of the characters of this rarity", "Okay!", PopupWindowContainer.PopupIDs.SingleOption, null, null));
			AudioController.Play("UI_Fail");
		}
    }
}

/*
 * Purchase button for the in-app product named by IAP_ID. On enable, it fills the cost text and,
 * if present, the quantity text from IAPManager. On press, it starts the purchase and plays a
 * sound for the selection, the success or the failure.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPPurchaseButton : MonoBehaviour
{
    public string IAP_ID;
    
    [SerializeField] private Text costText, quantityText;

    void OnEnable()
    {
        costText.text = IAPManager.GetCostText(IAP_ID);

        if (quantityText != null)
            quantityText.text = IAPManager.GetProductQuantity(IAP_ID).ToString();
    }

    public virtual void PurchaseIAP()
    {
        IAPManager.BuyProduct(IAP_ID, PurchaseSuccesful, PurchaseFailed);
        AudioController.Play(SoundIDs.UI_Select);
    }

    private void PurchaseSuccesful(string _result)
    {
        AudioController.Play(SoundIDs.UI_Purchase);
    }

    private void PurchaseFailed(string _result)
    {
        AudioController.Play(SoundIDs.UI_Fail);
    }
}

/*
 * Binds a UI label to the amount of one inventory currency, chosen by the subclass through
 * CurrencyType. While enabled, it listens to Inventory.Currencies.AmountChangedEvent. When its own
 * currency changes, it counts the label from the old amount to the new one over scoreLerpTimer
 * seconds, then refreshes the optional fill bar. An optional bar group can be shown briefly and
 * faded out on request, and a flag allows only one fade at a time.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

//An abstract that creates a label bound to the inventory amount
/// It must implement an overridden CurrencyType property that determines
/// what currency the component will receive events for.
public abstract class HUDInvCurrency : UILabelBase
{
    protected abstract Inventory.CurrencyTypes CurrencyType{ get; }

	[SerializeField]
	protected string LabelFormat = "00000";

    [HeaderAttribute("Optional")]
    [SerializeField] private CanvasGroup maxCurrencyBar;
    [SerializeField] private float maxCurrencyBarLeaveOnTime = 2f;
    [SerializeField] private float maxCurrencyBarFadeOffDuration = 0.5f;
    [SerializeField] private Image fillBar;
    /// <summary>
    /// Second currency that RefreshFillBar reads as the other side of the fill ratio.
    /// </summary>
    [SerializeField] private Inventory.CurrencyTypes alternateCurrency = Inventory.CurrencyTypes.Invalid;
    [SerializeField] private float scoreLerpTimer;

	private bool toggleOn;
    string StrFormat;

    protected override void Awake()
    {
        base.Awake();
        RefreshFillBar();

        //Cached format, e.g "00000"
        StringBuilder newFormat = new StringBuilder("{0:");
        // With LabelFormat "00000" the cached format is "{0:00000}", so 42 is shown as "00042".
        newFormat.Append(LabelFormat);
        newFormat.Append("}");
        StrFormat = newFormat.ToString();
    }

    void RefreshFillBar()
    {
        if (fillBar)
        {
            string currType = CurrencyType.ToString();
            float currVal = Inventory.Currencies.Get(CurrencyType);
            float maxVal = Inventory.Currencies.Get(alternateCurrency);

            // When the currency's enum name ends in the four characters "_Max", the ratio is
            // inverted so the alternate currency becomes the numerator; otherwise it is current
            // over alternate, so 30 of 120 fills a quarter. A zero divisor gives an empty bar.
            if (currType.Substring(currType.Length - 4) != "_Max")
            {
                fillBar.fillAmount = maxVal == 0 ? 0f : currVal / maxVal;
            }
            else
            {
                fillBar.fillAmount = currVal == 0 ? 0f : maxVal / currVal;
            }
        }
    }

    void OnEnable()
    {
        // The label starts with the raw amount, without StrFormat padding, until the first change
        // arrives.
        LabelText.text = Inventory.Currencies.Get(CurrencyType).ToString();
        Inventory.Currencies.AmountChangedEvent += InventoryChangeCallback;
    }

    void OnDisable()
    {
        // This prevents an exception when the game is being torn down
        Inventory.Currencies.AmountChangedEvent -= InventoryChangeCallback;
    }

    void OnDestroy()
    {
        Inventory.Currencies.AmountChangedEvent -= InventoryChangeCallback;
    }

    protected virtual void InventoryChangeCallback(Inventory.CurrencyTypes type, int newAmount, int oldAmount)
    {
        // Changes to other currencies are ignored, and the activeInHierarchy check keeps
        // StartCoroutine from being called on an inactive object.
        if (type == CurrencyType && gameObject.activeInHierarchy)
        {
            StartCoroutine(CountUpText(type, newAmount, oldAmount, scoreLerpTimer));
        }
    }

    private IEnumerator CountUpText(Inventory.CurrencyTypes type, int newAmount, int oldAmount, float duration)
    {
        float timer = 0f;
        // Each frame shows the truncated lerp between the two amounts: going from 100 to 200 over
        // 2 seconds, the label reads 125 at timer 0.5. A duration of zero or less skips the loop
        // and jumps straight to the final amount.
        while (timer < duration)
        {
            float progress = timer / duration;

            int currentAmount = (int)Mathf.Lerp(oldAmount, newAmount, progress);
            LabelText.text = string.Format(StrFormat, currentAmount);
            yield return null;

            timer += Time.deltaTime;
        }

        // The fill bar is refreshed only when a count finishes, not while the numbers are still
        // rolling.
        RefreshFillBar();
        LabelText.text = string.Format(StrFormat, newAmount);
    }

    /// <summary>
    /// Toggles the max currency bar ON/OFF
    /// </summary>
    public void ToggleMaxCurrencyBar()
    {
        // If the bar is missing or a fade is already running, the request does nothing.
        if (!maxCurrencyBar || toggleOn)
        {
            return;
        }

        StartCoroutine(ShowMaxCurrency());
    }

    private IEnumerator ShowMaxCurrency()
    {
        //Shows the bar for a short amount of seconds
        toggleOn = true;

        float countDownTimer = maxCurrencyBarFadeOffDuration;
        maxCurrencyBar.alpha = 1f;

        yield return new WaitForSeconds(maxCurrencyBarLeaveOnTime);

        // The fade starts after the hold time. Alpha follows the elapsed fraction of the fade
        // duration, the loop stops with 0.1 seconds left, and alpha is then snapped to 0.
        while (countDownTimer > 0.1f)
        {
            countDownTimer -= Time.deltaTime;
            
            float fadeProgress = (maxCurrencyBarFadeOffDuration - countDownTimer) / maxCurrencyBarFadeOffDuration;
            float lerpedVal = Mathf.Lerp(1f, 0f, fadeProgress);

            maxCurrencyBar.alpha = lerpedVal;

            yield return null;
        }

        maxCurrencyBar.alpha = 0f;
        toggleOn = false;
    }
}

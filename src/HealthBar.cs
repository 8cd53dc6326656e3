/*
 * Shows the player's health as a rotating fill with a colour gradient. It is fed by
 * Player.OnHealthChanged and cleared on GameController.ResetGame. Each health change sets a target
 * value, and Update eases the shown value toward it. The highest value seen in a game becomes the
 * bar's maximum; a new maximum also rescales the bar by player level against the level cap and
 * plays the evolve particles.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public static HealthBar instance;

    [SerializeField] private RectTransform barRect, fillRectTransform;
    [SerializeField] private Image imageFill;
    [SerializeField] private Gradient healthBarCol;

    [SerializeField] private Animator bgAnimator, fillAnimator;
    [SerializeField] private ParticleSystem evolvePFX;
    [SerializeField] private float minScale = 1.4f, maxScale = 2.2f;
    private Vector3 barScale;

    public Color normalColor, seniorBuffColor, juniorBuffColor;

    private Vector3 fillRot;
    private float emptyRot = -124f, fullRot;

    private float currentValue, targetVal, maxValue;

    void Awake()
    {
        instance = this;

        Player.OnHealthChanged += OnHealthChanged;
        GameController.ResetGame += resetValues;
        fillRot = fillRectTransform.localEulerAngles;
    }

    void OnHealthChanged(float oldVal, float newVal)
    {
        // The "Add" animation restarts from its first frame, and only when health increases.
        if (newVal > targetVal)
        {
            fillAnimator.Play("Add", 0, 0);
        }

        targetVal = newVal;

        // maxValue only grows within a game; resetValues clears it.
        if (targetVal > maxValue)
        {
            maxValue = targetVal;
            int max = Player.instance.GetLevelCap();

            // Scale runs from minScale at level 0 to maxScale at the cap: with the defaults 1.4
            // and 2.2 and level 5 of 10, the scale is 1.8. A cap of 0 is treated as 1.
            barScale = Vector3.one * Mathf.Lerp(minScale, maxScale, (float)Player.instance.level / ((max == 0) ? 1 : max));
            barRect.localScale = barScale;

            if (evolvePFX)
            {
                evolvePFX.Play(true);
            }
        }

        bgAnimator.SetFloat("Health", targetVal / maxValue);
    }

    void Update()
    {
        // The step is ten times the remaining gap per second, so the shown value closes in
        // exponentially.
        currentValue = Mathf.MoveTowards(currentValue, targetVal, (10f * Mathf.Abs(currentValue - targetVal) * Time.deltaTime));

        // Rotation runs from -124 degrees when empty to fullRot when full; fullRot is private and
        // never set, so full is 0 degrees.
        fillRot.z = Mathf.Lerp(emptyRot, fullRot, (currentValue / maxValue));
        fillRectTransform.localEulerAngles = fillRot;

        imageFill.color = healthBarCol.Evaluate(currentValue / maxValue);
    }

    void resetValues()
    {
        targetVal = 0;
        maxValue = 0;
    }

    public void PlayEvolvePFX()
    {
        if (evolvePFX)
        {
            evolvePFX.Play(true);
        }
    }

    public void SetBgColor(BuffMode mode)
    {
        // Modes other than the two buffs leave the background colour unchanged.
        switch (mode)
        {
            case BuffMode.JuniorBuff:
                bgAnimator.gameObject.GetComponent<Image>().color = juniorBuffColor;
                break;
            case BuffMode.SeniorBuff:
                bgAnimator.gameObject.GetComponent<Image>().color = seniorBuffColor;
                break;
        }
    }

    public void SetDefaultBgColor()
    {
        bgAnimator.gameObject.GetComponent<Image>().color = normalColor;
    }
}

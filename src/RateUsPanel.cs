using UnityEngine;

/// <summary>
/// Asks the player for a rating once a set number of rounds are finished.
/// </summary>
public class RateUsPanel : MonoBehaviour
{
    public static RateUsPanel instance;

    [SerializeField] private GameObject panel;
    [SerializeField] private int playthroughsBeforeAsking = 3;

    void Awake()
    {
        instance = this;
    }

    public void PlaythroughComplete()
    {
        int playthroughs = PlayerPrefs.GetInt("Playthroughs", 0) + 1;
        PlayerPrefs.SetInt("Playthroughs", playthroughs);

        if (playthroughs == playthroughsBeforeAsking)
        {
            panel.SetActive(true);
        }
    }
}

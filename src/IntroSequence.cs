using UnityEngine;

/// <summary>
/// Plays the intro animation with the selected character's first art level, then hands over to
/// gameplay.
/// </summary>
public class IntroSequence : MonoBehaviour
{
    //SINGLETON
    public static IntroSequence instance = null;

    private Animator m_anim;

    [SerializeField] private Transform playerArtLocator;
    private GameObject spawnedObj;

    void Awake()
    {
        instance = this;
        m_anim = GetComponent<Animator>();
    }

    public void PlayWhiteFlash(string animName)
    {
        WhiteFlash.instance.PlayFlashAnim(animName);
    }

    /// <summary>
    /// Spawns the selected character so it can be shown on the Intro Sequence,
    /// then activates the intro VFX/sound/etc ready to be played.
    /// </summary>
    public void Init()
    {
        // The previous spawn is removed so repeated calls don't stack models.
        if (spawnedObj != null)
        {
            Destroy(spawnedObj);
        }

        spawnedObj = Instantiate(CharacterArtLoader.GetSelectedCharacter().artObj.characterArtLevels[0].meshParent, playerArtLocator);

        spawnedObj.transform.localPosition = Vector3.zero;
        spawnedObj.transform.localScale = Vector3.one;

        // The real player stays hidden for the whole intro; EnterGame turns it back on.
        gameObject.SetActive(true);
        Player.instance.gameObject.SetActive(false);

        AudioController.Play(SoundIDs.Spawn_Generic);
        m_anim.Play("ANM_IntroSequence");
    }

    /// <summary>
    /// Triggered at the end of the Intro Sequence from an Animation event,
    /// Destroys the spawned mesh and starts the game.
    /// </summary>
    public void EnterGame()
    {
        Debug.Log("Intro sequence enter game!");

        //Destory the object the intro sequence spawned
        if (spawnedObj != null)
        {
            Destroy(spawnedObj);
        }

        PanelManager.Instance.EnableScreen(PanelID.Game);

        GameController.currentState = GameStates.Game;
        Player.instance.gameObject.SetActive(true);

        string voSpawn = CharacterArtLoader.GetSelectedCharacter().VOSpawn;

        // The spawn voice line is optional per character; an empty value plays nothing.
        if (!string.IsNullOrEmpty(voSpawn))
        {
            AudioController.Play(voSpawn);
        }
    }
}

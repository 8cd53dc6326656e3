using UnityEngine;

/// <summary>
/// The full-screen white flash of the intro.
/// </summary>
public class WhiteFlash : MonoBehaviour
{
    public static WhiteFlash instance;

    private Animator anim;

    void Awake()
    {
        instance = this;
        anim = GetComponent<Animator>();
    }

    public void PlayFlashAnim(string animName)
    {
        anim.Play(animName);
    }
}

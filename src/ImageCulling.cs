using UnityEngine;
using UnityEngine.UI;

//Targets UI images and disabled them if their alpha is 0
public class ImageCulling : MonoBehaviour
{
    Image img;

    bool imgEnabled;

    void Awake()
    {
        img = GetComponent<Image>();

        if (img == null)
        {
            this.enabled = false;
            return;
        }

        imgEnabled = img.enabled;
    }

    void Update()
    {
        // 0.003 is below 1/255, so only an 8-bit alpha of zero turns the Image off.
        imgEnabled = img.color.a > 0.003f;

        if (img.enabled != imgEnabled)
            img.enabled = imgEnabled;
    }
}

using UnityEngine.UI;

/// <summary>
/// Localisation. The game has one language, so a key is its own text.
/// </summary>
public class LocManager
{
    public static readonly LocManager Instance = new LocManager();

    public enum Categories
    {
        Menu
    }

    public string Get(Categories category, string key)
    {
        return key;
    }

    public void SetText(Text label, Categories category, string key, params object[] args)
    {
        string text = Get(category, key);
        label.text = args == null || args.Length == 0 ? text : string.Format(text, args);
    }
}

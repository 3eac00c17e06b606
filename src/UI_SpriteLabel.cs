using UnityEngine;

/// <summary>A number drawn with digit sprites (the fight value): one UISprite a character, named "num_&lt;c&gt;".</summary>
public class UI_SpriteLabel : MonoBehaviour
{
    public UISprite[] digits = new UISprite[0];
    public string content = "";

    public void ShowContent(string text)
    {
        content = text;
        for (int i = 0; i < digits.Length; i++)
        {
            bool used = i < text.Length;
            digits[i].gameObject.SetActive(used);
            if (used) digits[i].spriteName = "num_" + text[i];
        }
    }
}

/*
 * Fills the nickname input with a random line from the NicknameLib text resource, split on the
 * platform newline, and sets the label color to opaque white.
 */
using UnityEngine;

public class RandomNicknameButton : MonoBehaviour
{
    public UIInput inputText;

    void OnClick()
    {
        TextAsset nicknameLib = Resources.Load("NicknameLib") as TextAsset;
        string text = nicknameLib.text;
        string[] lines = System.Text.RegularExpressions.Regex.Split(text, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        string nickname = lines[Random.Range(0, lines.Length)];

        inputText.value = nickname;
        inputText.label.color = new Color(1, 1, 1, 1);
    }
}

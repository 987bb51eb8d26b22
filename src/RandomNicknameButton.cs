using UnityEngine;

public class RandomNicknameButton : MonoBehaviour
{
    public UIInput inputText;

    void OnClick()
    {
        TextAsset gameOverText = Resources.Load("NicknameLib") as TextAsset;
        string text = gameOverText.text;
        // Splits on the platform newline, so a file saved with other line endings stays one line.
        string[] spliStr = System.Text.RegularExpressions.Regex.Split(text, System.Environment.NewLine, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        // The int Random.Range excludes its max, so any line can be picked.
        string randStr = spliStr[Random.Range(0, spliStr.Length)];

        inputText.value = randStr;
        inputText.label.color = new Color(1, 1, 1, 1);
    }
}

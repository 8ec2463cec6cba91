/*
 * Logs unicodeStr as a list of quoted glyph names. Each character appears as "uni" plus at least
 * four uppercase hex digits, followed by the same form for its uppercase version.
 */
using UnityEngine;

public class PrintUnicodes : MonoBehaviour
{
    public string unicodeStr;

    void Start()
    {
        print(GetUnicodes());
    }

    public string GetUnicodes()
    {
        string text = "(";
        for (int i = 0; i < unicodeStr.Length; i++)
        {
            char c = unicodeStr[i];
            // Newlines are skipped entirely and add no entry.
            if (c == '\n')
            {
                continue;
            }
            // For example, 'a' (97) gives "uni0061", then its uppercase 'A' gives "uni0041".
            string hex = ((int)c).ToString("X");
            while (hex.Length < 4)
            {
                hex = "0" + hex;
            }
            text += '"' + "uni" + hex + '"' + ",";
            c = char.ToUpper(c);
            hex = ((int)c).ToString("X");
            while (hex.Length < 4)
            {
                hex = "0" + hex;
            }
            text += '"' + "uni" + hex + '"' + ",";
        }
        return text;
    }
}

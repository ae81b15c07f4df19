// Stand-in for the SpriteText text renderer: setting Text prints "<object name>: <text>", which is
// the screen here.
using System;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public Color Color;
    private string text = string.Empty;

    public string Text
    {
        get { return text; }
        set
        {
            text = value;
            Console.WriteLine(name + ": " + value);
        }
    }

    /// <summary>
    /// The width of iText in world units, each character half a unit wide.
    /// </summary>
    public float GetWidth(string iText)
    {
        return iText.Length * 0.5f;
    }
}

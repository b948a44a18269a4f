/*
 * Picks one of three font sets by screen height at Awake and publishes it in the static fonts
 * array, indexed with the FONT_ constants (FONT_SMALL defaults to 0), then drops the inspector
 * arrays.
 */
using System;
using UnityEngine;

[Serializable]
public class FontsManager : MonoBehaviour
{
    public static int FONT_SMALL;
    public static int FONT_MED = 1;
    public static int FONT_BIG = 2;
    public static int FONT_FIRE_FLY = 3;
    public static Font[] fonts;
    public Font[] fontsSmall;
    public Font[] fontsMed;
    public Font[] fontsBig;

    public virtual void Awake()
    {
        var count = fontsSmall.Length;
        fonts = new Font[count];
        // Example: a 720-pixel-high screen takes the medium set. Only fontsSmall.Length entries
        // are copied, so the other arrays need at least that many.
        if (Screen.height <= 480)
            for (var i = 0; i < count; i++)
            {
                fonts[i] = fontsSmall[i];
                fontsSmall[i] = null;
            }
        else if (Screen.height <= 960)
            for (var i = 0; i < count; i++)
            {
                fonts[i] = fontsMed[i];
                fontsMed[i] = null;
            }
        else
            for (var i = 0; i < count; i++)
            {
                fonts[i] = fontsBig[i];
                fontsBig[i] = null;
            }

        fontsMed = null;
        fontsSmall = null;
        fontsBig = null;
    }
}

/*
 * Static helpers for swapping shaders on an object's materials, wrapping angles, mapping small
 * fractions to screen positions and zero-padding numbers for display.
 */
using UnityEngine;

public class CustomTools : MonoBehaviour
{
    public static string SHADER_DIFFUSE = "Diffuse";
    public static string SHADER_FX_FLARE = "FX/Flare";

    public static void SetShader(GameObject thisObject, string newShader)
    {
        for (var i = 0; i < thisObject.renderer.materials.Length; i++)
            thisObject.renderer.materials[i].shader = Shader.Find(newShader);
    }

    public static void SetShader(Transform thisObject, string newShader)
    {
        for (var i = 0; i < thisObject.renderer.materials.Length; i++)
            thisObject.renderer.materials[i].shader = Shader.Find(newShader);
    }

    /// <summary>
    /// Only direct children are changed; the parent itself and deeper descendants are not, and
    /// children with no renderer are skipped.
    /// </summary>
    public static void SetShaderForComplex(Transform thisObject, string newShader)
    {
        var child_count = thisObject.childCount;
        var i = 0;
        while (i < child_count)
        {
            var child = thisObject.GetChild(i);
            if (child.renderer) SetShader(child, newShader);
            i++;
        }
    }

    /// <summary>
    /// Wraps once: 370 gives 10, -30 gives 330, and 360 stays 360.
    /// </summary>
    public static float ClampAngle(float angle)
    {
        if (angle >= 0)
        {
            if (angle <= 360)
                return angle;
            return angle - 360;
        }

        return 360 + angle;
    }

    /// <summary>
    /// Nonzero values inside (-1, 1) become Screen.width plus a thousandfold offset: on an 800-wide
    /// screen, -0.25 gives 800 - 250 = 550; other values are taken as pixels.
    /// </summary>
    public static float GetScreenWidthPos(float val)
    {
        //Return 0
        if (val == 0)
            return 0;
        //Return Screen Pos
        else if (val > -1 && val < 1)
            return ((Screen.width + (val * 1000)));
        //Return Value
        else
            return val;
    }

    public static float GetScreenHeightPos(float val)
    {
        //Return 0
        if (val == 0)
            return 0;
        //Return Screen Pos
        else if (val > -1 && val < 1)
            return ((Screen.height + (val * 1000)));
        //Return Value
        else
            return val;
    }

    /// <summary>
    /// Pads nonnegative values below 100000000 to eight characters: 42 gives "00000042"; larger
    /// values print unpadded.
    /// </summary>
    public static string GetScoreDigit(int _digit)
    {
        if (_digit < 10)
            return ("0000000" + _digit);
        else if (_digit < 100)
            return ("000000" + _digit);
        else if (_digit < 1000)
            return ("00000" + _digit);
        else if (_digit < 10000)
            return ("0000" + _digit);
        else if (_digit < 100000)
            return ("000" + _digit);
        else if (_digit < 1000000)
            return ("00" + _digit);
        else if (_digit < 10000000)
            return ("0" + _digit);
        else
            return ("" + _digit);
    }

    /// <summary>
    /// Returns a string below 10 and the boxed int otherwise: 7 gives "07", 12 gives 12.
    /// </summary>
    public static object GetTimerDigit(int _digit)
    {
        if (_digit < 10)
            return ("0" + _digit);
        else
            return _digit;
    }
}

/*
 * Fades a GUITexture's color alpha between fully opaque and fully transparent with an accelerating
 * step, in the same way as FadeGUIText but on the color itself rather than a material. It also has
 * fixed-rate partial fades that stop near 0.06 and 0.4, plus a click test. Start caches the
 * component that the fade and completion methods read, so it must run before them.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeTexture : MonoBehaviour
{
    Color colorOn = new Color(1,1,1,1); //white_alpha 100%
    Color colorOff = new Color(1,1,1,0); //white_alpha 0%
    Color colorMiddle = new Color(1,1,1,0.5f); //50%
    public float fadeSpeed = 0.01f; //if u want to fast ,change this value
    GUITexture currentTexture;
    /// <summary>
    /// FadeOn and FadeOff share this value, so a fade that changes direction before reaching either
    /// end keeps the rate it has built up.
    /// </summary>
    float offset = 0;
    public virtual void Start() {  currentTexture = (GUITexture) GetComponent("GUITexture"); }
    public virtual void FadeOn()
    {
        if(currentTexture)
        {
            if(currentTexture.color.a == colorOn.a){    offset = 0;    }   //reset
            else
            {
                currentTexture.color = new Color(currentTexture.color.r, currentTexture.color.g, currentTexture.color.b, currentTexture.color.a + offset * Time.deltaTime);
                if(currentTexture.color.a > colorOn.a){currentTexture.color = new Color(currentTexture.color.r, currentTexture.color.g, currentTexture.color.b, colorOn.a);  }
                offset += fadeSpeed;
            }
        }
    }
    public virtual void FadeOff()
    {
        if(currentTexture)
        {
            if(currentTexture.color.a == colorOff.a){    offset = 0;    }   //reset
            else
            {
                currentTexture.color = new Color(currentTexture.color.r, currentTexture.color.g, currentTexture.color.b, currentTexture.color.a - offset * Time.deltaTime);
                // Clamping to exactly 0 is what lets the equality checks detect that the fade has
                // finished.
                if(currentTexture.color.a < colorOff.a){currentTexture.color = new Color(currentTexture.color.r, currentTexture.color.g, currentTexture.color.b, colorOff.a);  }
                offset += fadeSpeed;
            }
        }
    }
    public virtual bool IsFadeOnCompleted(){    if(currentTexture){    return currentTexture.color.a == colorOn.a; }   else{    return true; }   }
    public virtual bool IsFadeOffCompleted(){    if(currentTexture){    return currentTexture.color.a == colorOff.a; }   else{    return true; }   }
    public virtual void SetColorOn(){   currentTexture.color = colorOn;   }
    public virtual void SetColorOff(){   currentTexture.color = colorOff;   }
    /// <summary>
    /// This lowers alpha by deltaTime on each call, without using offset, and stops once alpha is
    /// 0.06 or less. Starting from 0.07 with deltaTime 0.02, it ends at 0.05.
    /// </summary>
    public virtual void AlphaColorOff()
    {
        if(currentTexture.color.a > 0.06f){   currentTexture.color = new Color(currentTexture.color.r, currentTexture.color.g, currentTexture.color.b, currentTexture.color.a - Time.deltaTime);   }
    }
    /// <summary>
    /// This raises alpha by deltaTime while it is below 0.4, so it can pass that mark. From 0.39
    /// with deltaTime 0.02, it ends at 0.41.
    /// </summary>
    public virtual void AlphaColorOn()
    {
        if(currentTexture.color.a < 0.4f){   currentTexture.color = new Color(currentTexture.color.r, currentTexture.color.g, currentTexture.color.b, currentTexture.color.a + Time.deltaTime);   }
    }
    public virtual bool CheckHitTexture() //use for Onclick
    {
        if (GetComponent<GUITexture>().HitTest(Input.mousePosition))
        {
            // A press, a hold or a release of the left button in this frame all count as a hit.
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
            {
                return true;
            }
        }
        return false;
    }
    public virtual void Main()
    {
    }
}

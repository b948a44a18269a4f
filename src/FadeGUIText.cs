/*
 * Fades a GUIText's material alpha up to fully opaque or down to fully transparent when FadeOn or
 * FadeOff is called again and again, reports when a fade is done, and checks for mouse clicks on
 * the text. Both fades share one offset that grows by fadeSpeed on each call and goes back to zero
 * once the target alpha is reached, so each fade starts slowly and speeds up. Start must run first
 * so the fades and completion checks have a component to work on.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeGUIText : MonoBehaviour
{
    Color colorOn = new Color(1,1,1,1); //white_alpha 100%
    Color colorOff = new Color(1,1,1,0); //white_alpha 0%
    Color colorMiddle = new Color(1,1,1,0.5f); //50%
    public float fadeSpeed = 0.01f; //if u want to fast ,change this value
    GUIText currentText;
    /// <summary>
    /// Rate built up by the current fade; it is zero after a reset, so the first call that follows
    /// leaves the alpha unchanged.
    /// </summary>
    float offset = 0;
    public virtual void Start() {  currentText = (GUIText) GetComponent("GUIText"); }
    public virtual void FadeOn()
    {
        if(currentText)
        {
            if(currentText.material.color.a == colorOn.a){    offset = 0;    }   //reset
            else
            {
                // The step is offset times deltaTime: with fadeSpeed 0.01 and deltaTime 0.02,
                // calls add 0, then 0.0002, then 0.0004, and so on.
                currentText.material.color = new Color(currentText.material.color.r, currentText.material.color.g, currentText.material.color.b, currentText.material.color.a + offset * Time.deltaTime);
                // Clamping to exactly 1 lets the equality test above and IsFadeOnCompleted see
                // that the fade has ended.
                if(currentText.material.color.a > colorOn.a){currentText.material.color = new Color(currentText.material.color.r, currentText.material.color.g, currentText.material.color.b, colorOn.a);  }
                offset += fadeSpeed;
            }
        }
    }
    public virtual void FadeOff()
    {
        if(currentText)
        {
            if(currentText.material.color.a == colorOff.a){    offset = 0;    }   //reset
            else
            {
                currentText.material.color = new Color(currentText.material.color.r, currentText.material.color.g, currentText.material.color.b, currentText.material.color.a - offset * Time.deltaTime);
                if(currentText.material.color.a < colorOff.a){currentText.material.color = new Color(currentText.material.color.r, currentText.material.color.g, currentText.material.color.b, colorOff.a);  }
                offset += fadeSpeed;
            }
        }
    }
    /// <summary>
    /// When no GUIText was cached, both checks report the fade as completed.
    /// </summary>
    public virtual bool IsFadeOnCompleted(){    if(currentText){    return currentText.material.color.a == colorOn.a; }   else{    return true; }   }
    public virtual bool IsFadeOffCompleted(){    if(currentText){    return currentText.material.color.a == colorOff.a; }   else{    return true; }   }
    public virtual void SetColorOn(){   currentText.material.color = colorOn;   }
    public virtual void SetColorOff(){   currentText.material.color = colorOff;   }
    public virtual bool CheckHitText() //use for Onclick
    {
        if (GetComponent<GUIText>().HitTest(Input.mousePosition))
        {
            // The text counts as hit on a press, a hold or a release of the left button in this
            // frame while the cursor is over it.
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
            {
                return true;
            }
        }
        return false;
    }
    public virtual void SetText(string _text){   GetComponent<GUIText>().text = _text;    }//change my text
    public virtual void Main()
    {
    }
}

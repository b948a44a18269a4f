/*
 * Drives a GUITexture button that slides between a start and an end screen position and reports
 * clicks. Callers initialize it, then pick a direction with ButtonEnter or ButtonExit; Update
 * moves the pixel inset toward the chosen point each frame and sets onTarget once it arrives.
 * CheckHitTexture is polled for clicks and briefly tints the texture.
 */
using System;
using UnityEngine;

public class ButtonCustomized : MonoBehaviour
{
    private Vector2 initLocation;
    private Vector2 finalLocation;

    /// <summary>
    /// Movement states; a button starts in BUTTON_STAY and does not move until ButtonEnter or
    /// ButtonExit is called.
    /// </summary>
    private int BUTTON_STAY = 0;
    private int BUTTON_ENTER = 1;
    private int BUTTON_EXIT = 2;

    public Color hilightedColor = new Color(1, 1, 1, 1);
    public Color normalColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);

    private GUITexture gui;
    private bool wasPushed;

    private int state;
    private float speedInOut = 0.09f;
    /// <summary>
    /// Interpolation factor passed to Math.Vector2Lerp; grows by speedInOut (0.09) each moving
    /// frame and returns to 0 on arrival.
    /// </summary>
    private float offset;

    private bool onTarget;

    public virtual void Initialize(Texture _texture)
    {
        this.guiTexture.texture = _texture;
        this.guiTexture.color = normalColor;
        onTarget = true;
        state = BUTTON_STAY;
    }

    /// <summary>
    /// Locations strictly between -1 and 1, except 0, are read as offsets from the screen size: on
    /// an 800-wide screen, x = -0.2 becomes 800 - 200 = 600.
    /// </summary>
    public virtual void Initialize(Texture _texture, Vector2 _initLocation, Vector2 _finalLocation)
    {
        Initialize(_texture);

        initLocation = _initLocation;
        finalLocation = _finalLocation;

        initLocation.x = CustomTools.GetScreenWidthPos(initLocation.x);
        initLocation.y = CustomTools.GetScreenHeightPos(initLocation.y);

        finalLocation.x = CustomTools.GetScreenWidthPos(finalLocation.x);
        finalLocation.y = CustomTools.GetScreenHeightPos(finalLocation.y);

        var inset = this.guiTexture.pixelInset;
        inset.x = initLocation.x;
        inset.y = initLocation.y;
        this.guiTexture.pixelInset = inset;
    }

    void Update()
    {
        var pos = new Vector2(this.guiTexture.pixelInset.x, this.guiTexture.pixelInset.y);

        if (state == BUTTON_ENTER)
        {
            // Vector2 inequality is approximate in Unity, so the button counts as arrived once
            // within that small tolerance.
            if (pos != finalLocation)
            {
                var auxPos = Math.Vector2Lerp(pos, finalLocation, offset);
                var inset = this.guiTexture.pixelInset;
                inset.x = auxPos.x;
                inset.y = auxPos.y;
                this.guiTexture.pixelInset = inset;

                offset += speedInOut;
                onTarget = false;
            }
            else
            {
                onTarget = true;
                offset = 0;
            }
        }
        else if (state == BUTTON_EXIT)
        {
            if (pos != initLocation)
            {
                var auxPos = Math.Vector2Lerp(pos, initLocation, offset);
                var inset = this.guiTexture.pixelInset;
                inset.x = auxPos.x;
                inset.y = auxPos.y;
                this.guiTexture.pixelInset = inset;

                offset += speedInOut;
                onTarget = false;
            }
            else
            {
                onTarget = true;
                offset = 0;
            }
        }
    }

    /// <summary>
    /// True only on the frame the left button goes down over the texture; the highlight is undone
    /// by ResetTexture 0.1 seconds later.
    /// </summary>
    public virtual bool CheckHitTexture()
    {
        if (this.guiTexture.HitTest(Input.mousePosition))
        {
            if (Input.GetMouseButtonDown(0))
            {
                this.guiTexture.color = hilightedColor;
                //Wait for Release the OnTrigger to Back Normal Color
                wasPushed = true;
                Invoke("ResetTexture", 0.1f);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// offset is not reset here, so reversing mid-slide keeps the factor built up so far.
    /// </summary>
    public virtual void ButtonEnter()
    {
        state = BUTTON_ENTER;
    }

    public virtual void ButtonExit()
    {
        state = BUTTON_EXIT;
    }

    public virtual bool IsOnTarget()
    {
        return onTarget;
    }

    /// <summary>
    /// Unlike the three-argument Initialize, the locations are used as raw pixels with no screen
    /// conversion.
    /// </summary>
    public virtual void SetLocation(Vector2 _initLocation, Vector2 _finalLocation)
    {
        initLocation = _initLocation;
        finalLocation = _finalLocation;

        var inset = this.guiTexture.pixelInset;
        inset.x = initLocation.x;
        inset.y = initLocation.y;
        this.guiTexture.pixelInset = inset;
    }

    public virtual void SetDimension(float _width, float _height)
    {
        var inset = this.guiTexture.pixelInset;
        inset.width = _width;
        inset.height = _height;
        this.guiTexture.pixelInset = inset;
    }

    /// <summary>
    /// Texture size is the image's own; GetWidth and GetHeight give the on-screen inset size
    /// instead.
    /// </summary>
    public virtual float GetTextureWidth()
    {
        return this.guiTexture.texture.width;
    }

    public virtual float GetTextureHeight()
    {
        return this.guiTexture.texture.height;
    }

    public virtual float GetWidth()
    {
        return this.guiTexture.pixelInset.width;
    }

    public virtual float GetHeight()
    {
        return this.guiTexture.pixelInset.height;
    }

    public virtual void ResetTexture()
    {
        this.guiTexture.color = normalColor;
    }
}

/*
 * Animates a sprite sheet by moving the main texture offset to the tile for the current time,
 * looping over all tiles.
 */
using UnityEngine;

public class AnimatedTextureUV : MonoBehaviour
{
    public int uvAnimationTileX = 24;
    public int uvAnimationTileY = 1;

    public float framesPerSecond = 10.0f;

    // Update is called once per frame
    void Update()
    {
        int index = (int)(Time.time * framesPerSecond);
        index = index % (uvAnimationTileX * uvAnimationTileY);

        var scale =  new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);

        var uIndex = index % uvAnimationTileX;
        var vIndex = index / uvAnimationTileX;

        // Rows run from the top: with 4x2 tiles, index 5 gives column 1, row 1, offset (0.25, 0).
        var offset = new Vector2(uIndex * scale.x, 1.0f - scale.y - vIndex * scale.y);
        renderer.material.SetTextureOffset ("_MainTex", offset);
    }
}

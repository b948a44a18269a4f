/*
 * Steps the main texture offset through a grid of tiles by elapsed time, wrapping after the last
 * tile.
 */
using UnityEngine;

public class AnimOffsetTexture : MonoBehaviour
{
    public int uvAnimationTileX = 24;
    public int uvAnimationTileY = 1;

    public float framesPerSecond = 10.0f;

    private Vector2 offset = new Vector2(0 , 0);

    // Update is called once per frame
    void Update()
    {
        int index = (int)(Time.time * framesPerSecond);
        index = index % (uvAnimationTileX * uvAnimationTileY);

        var scale =  new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);

        var uIndex = index % uvAnimationTileX;
        var vIndex = index / uvAnimationTileX;

        // U is negated; with 24x1 tiles at 10 fps, time 3.5 gives index 35 % 24 = 11 and offset
        // (-11/24, 0).
        var offset = new Vector2(-uIndex * scale.x, 1.0f - scale.y - vIndex * scale.y);
        renderer.material.SetTextureOffset ("_MainTex", offset);
    }
}

/*
 * Reveals a 64×64 fog-of-war mask around the player and shows it on a map image. Start launches a
 * coroutine that calls UpdateFog every updateTime seconds. LoadMask installs a given mask, or a
 * new fully opaque black one, and updates at once. UpdateFog does four things: it converts the
 * player's world position to map coordinates through MapPointHolder.GlobalToMap, scales them to
 * texture pixels, and clears alpha around that pixel. It then recomputes fillValue and rebuilds
 * the sprite in maskSprite. mask must exist before the coroutine's first tick, whether from
 * LoadMask or the inspector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FogOfWar : MonoBehaviour {
    private const int TEXTURE_WIDTH = 64;
    private const int TEXTURE_HEIGHT = 64;
    private const int RECT_WIDTH = 4;
    private const int RECT_HEIGHT = 4;
    /// <summary>
    /// Set by CalcFill to the fraction, from 0 to 1, of mask pixels whose alpha is zero.
    /// </summary>
    [TooltipAttribute("Процент заполнения карты")] public float fillValue;
    [HeaderAttribute( "References" )] public Texture2D mask;
    public Image maskTexture;
    public MapPointHolder stats;
    [HeaderAttribute("Stats")] public float updateTime = 5f;
    public Image maskSprite;

    float timer;

    public void CreateNewMask( ) {
        mask = new Texture2D( TEXTURE_WIDTH, TEXTURE_HEIGHT );
        Color[] pixels = new Color[mask.GetPixels().Length];
        for ( int i = 0; i < pixels.Length; i++ ) {
            // The three-argument Color has alpha 1, so every pixel starts opaque, which CalcFill
            // counts as unrevealed.
            pixels[i] = new Color( 0.0f, 0.0f, 0.0f );
        }
        mask.SetPixels( pixels );
        mask.Apply();
    }
    public void UpdateFog( ) {
        Vector3 playerPostion = stats.GlobalToMap( GameController.Instance.playerTransform.position );
        float mapWidth = maskSprite.GetComponent<RectTransform>().rect.width;
        float mapHeight = maskSprite.GetComponent<RectTransform>().rect.height;

        // (x / w * 2 + 1) / 2 equals x / w + 0.5, so map coordinates centred on the image, from
        // -w/2 to w/2, become 0 to 64; x = 0 gives pixel 32 and x = w/2 gives 64, which
        // FillAtPoint clamps onto the border.
        int maskX = Mathf.RoundToInt( ( ( playerPostion.x / mapWidth * 2 + 1 ) / 2 ) * TEXTURE_WIDTH );
        int maskY = Mathf.RoundToInt( ( ( playerPostion.y / mapHeight * 2 + 1 ) / 2 ) * TEXTURE_HEIGHT );

        FillAtPoint( maskX, maskY );
        // Apply uploads the SetPixel changes; without it the new sprite would still show the old
        // texture.
        mask.Apply();
        CalcFill();
        // A new sprite is created on every update so the Image picks up the changed texture; the
        // previous one is destroyed.
        Destroy( maskSprite.sprite );
        maskSprite.sprite = Sprite.Create( mask, new Rect( 0f, 0f, mask.width, mask.height ), new Vector2( 0.5f, 0.5f ), 100.0f );
    }
    public void LoadMask(Texture2D _mask) {
        timer = updateTime;
        mask = _mask;
        // Unity's object bool is false for both null and destroyed textures, so either case gets a
        // fresh mask.
        if(!mask) {
            CreateNewMask();
        }
        UpdateFog();
    }
    public void CalcFill( ) {
        fillValue = 0;
        int emptyPixCount = 0;
        for ( int i = 0; i < TEXTURE_WIDTH; i++ ) {
            for ( int j = 0; j < TEXTURE_HEIGHT; j++ ) {
                if ( mask.GetPixel( i, j ).a == 0 )
                    emptyPixCount++;
            }
        }

        // The float cast avoids integer division; for example, 400 revealed pixels give 400 / 64 /
        // 64 ≈ 0.098.
        fillValue = emptyPixCount / ( float )TEXTURE_WIDTH / TEXTURE_HEIGHT;
    }
    /// <summary>
    /// Clears an 8×8 square, then adds four-pixel strips beyond each side, giving a rounded patch.
    /// Clamping pushes offsets that fall outside the texture onto edge pixels.
    /// </summary>
    void FillAtPoint( int maskPositionX, int maskPositionY ) {
        int offsetOneLess = 1;
        // Offsets run from -4 to 3, so at point (32, 32) this clears x and y from 28 to 35.
        for ( int offsetX = -RECT_WIDTH; offsetX < RECT_WIDTH; offsetX++ ) {
            for ( int offsetY = -RECT_HEIGHT; offsetY < RECT_HEIGHT; offsetY++ ) {
                mask.SetPixel( Mathf.Clamp( maskPositionX + offsetX, 0, TEXTURE_WIDTH - offsetOneLess ), Mathf.Clamp( maskPositionY + offsetY, 0, TEXTURE_HEIGHT - offsetOneLess ), Color.clear );
            }
        }
        // Offsets run from -2 to 1, clearing x 30 to 33 on the rows just above (y + 4) and just
        // below (y - 5) the square.
        for ( int offsetX = -RECT_WIDTH / 2; offsetX < RECT_WIDTH / 2; offsetX++ ) {
            mask.SetPixel( Mathf.Clamp( maskPositionX + offsetX, 0, TEXTURE_WIDTH - offsetOneLess ), Mathf.Clamp( maskPositionY + RECT_WIDTH, 0, TEXTURE_HEIGHT - offsetOneLess ), Color.clear );
            mask.SetPixel( Mathf.Clamp( maskPositionX + offsetX, 0, TEXTURE_WIDTH - offsetOneLess ), Mathf.Clamp( maskPositionY - RECT_WIDTH - offsetOneLess, 0, TEXTURE_HEIGHT - offsetOneLess ), Color.clear );
        }
        // Same four-pixel strips as columns at x + 4 and x - 5, beside the square.
        for ( int offsetY = -RECT_HEIGHT / 2; offsetY < RECT_HEIGHT / 2; offsetY++ ) {
            mask.SetPixel( Mathf.Clamp( maskPositionX + RECT_HEIGHT, 0, TEXTURE_WIDTH - 2 ), Mathf.Clamp( maskPositionY + offsetY, 0, TEXTURE_HEIGHT - 2 ), Color.clear );
            mask.SetPixel( Mathf.Clamp( maskPositionX - RECT_HEIGHT - offsetOneLess, 0, TEXTURE_WIDTH - 2 ), Mathf.Clamp( maskPositionY + offsetY, 0, TEXTURE_HEIGHT - 2 ), Color.clear );
        }

    }
    void Start( ) {
        StartCoroutine( CheckStatuses() );
    }
    /// <summary>
    /// The wait comes before the update, so the first automatic refresh happens updateTime seconds
    /// after Start. The loop runs while the object stays active.
    /// </summary>
    IEnumerator CheckStatuses( ) {
        while ( true ) {
            yield return new WaitForSeconds( updateTime );
            UpdateFog();
        }
    }
}

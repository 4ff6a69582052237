/*
 * Scrolls a texture on this renderer's shared material at a steady rate per second.
 */
using UnityEngine;

public class ScrollingUVs_Layers : MonoBehaviour
{

    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";

    Vector2 uvOffset = Vector2.zero;

    void LateUpdate()
    {
        // The offset keeps growing even while the renderer is hidden, and only the write is
        // skipped.
        uvOffset += (uvAnimationRate * Time.deltaTime);
        if (GetComponent<Renderer>().enabled)
        {
            // Writing to sharedMaterial moves the texture on every renderer using that material.
            GetComponent<Renderer>().sharedMaterial.SetTextureOffset(textureName, uvOffset);
        }
    }
}

/*
 * Scrolls a texture on one material of this object by adding uvAnimationRate × deltaTime to its
 * offset each frame; the offset keeps growing while the renderer is disabled.
 */
using UnityEngine;

public class ScrollBehaviour : MonoBehaviour
{

    public int materialIndex = 0;
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";

    Vector2 uvOffset = Vector2.zero;

    void LateUpdate()
    {
        uvOffset += (uvAnimationRate * Time.deltaTime);
        if (GetComponent<Renderer>().enabled)
        {
            GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
        }
    }
}

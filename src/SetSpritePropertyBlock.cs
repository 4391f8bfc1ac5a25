/*
 * On Awake, reads this object's SpriteRenderer property block, sets _BlendColor to black and
 * writes it back, which changes only this renderer and leaves the shared material as it is.
 */
using UnityEngine;

public class SetSpritePropertyBlock : MonoBehaviour {
    private void Awake() {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        MaterialPropertyBlock propertyBlock = new MaterialPropertyBlock();
        spriteRenderer.GetPropertyBlock(propertyBlock);
        propertyBlock.SetColor("_BlendColor", Color.black);
        spriteRenderer.SetPropertyBlock(propertyBlock);
    }
}

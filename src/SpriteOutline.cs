/*
 * Turns a sprite outline on and off through the renderer's property block, in edit mode too: while
 * enabled it writes _Outline 1 and the current color every frame, and on disable it writes 0.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteOutline : MonoBehaviour {

    SpriteRenderer spriteRenderer;
    public Color color = Color.white;

    // Use this for initialization
    void OnEnable() {
        spriteRenderer = GetComponent<SpriteRenderer>();
        UpdateOutline(true);
    }

    void OnDisable() {
        UpdateOutline(false);
    }

    void Update() {
        UpdateOutline(true);
    }

    void UpdateOutline(bool outline) {
        MaterialPropertyBlock mpb = new MaterialPropertyBlock();
        // Reading the existing block first keeps other per-renderer properties that
        // SetPropertyBlock would otherwise overwrite.
        spriteRenderer.GetPropertyBlock(mpb);
        mpb.SetFloat("_Outline", outline ? 1f : 0f);
        mpb.SetColor("_OutlineColor", color);
        spriteRenderer.SetPropertyBlock(mpb);
    }
}

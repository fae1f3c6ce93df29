/*
 * Picks one of three background materials from the selected stage number. Then, every frame, it
 * scrolls that material's texture vertically and shows or hides a focus overlay to match the
 * shared focus-button flag in GameManagerScript.
 */
using UnityEngine;

public class BackgroundScript : MonoBehaviour
{
    public GameObject backgroundFocus;

    private MeshRenderer meshRenderer;
    private Material material;
    public Material backgroundMaterial1;
    public Material backgroundMaterial2;
    public Material backgroundMaterial3;

    public const float speed = 0.01f;

    void Awake()
    {
        this.meshRenderer = this.GetComponent<MeshRenderer>();
        // Stage number modulo 3 picks the material: stage 1 uses material 1, stage 2 material 2,
        // stage 3 material 3, and stage 4 wraps back to material 1.
        switch (MissionManagerScript.instance.selectedStage % 3)
        {
            case 1:
                this.meshRenderer.material = this.backgroundMaterial1;
                break;
            case 2:
                this.meshRenderer.material = this.backgroundMaterial2;
                break;
            case 0:
                this.meshRenderer.material = this.backgroundMaterial3;
                break;
        }
        // Read back after the assignment so that Update scrolls the renderer's own material
        // instance.
        this.material = this.meshRenderer.material;

    }

    void Update()
    {

        this.meshRenderer.sortingLayerName = "Background";
        if (GameManagerScript.instance.isFocusButtonClicked)
        {
            this.backgroundFocus.SetActive(true);
        }
        else
        {
            this.backgroundFocus.SetActive(false);
        }
        Vector2 offset = this.material.mainTextureOffset;
        // The horizontal offset is forced to 0 and the vertical one grows by speed per second, so
        // at 0.01 the texture moves one full texture height every 100 seconds.
        offset.Set(0f, offset.y + BackgroundScript.speed * Time.deltaTime);
        this.material.mainTextureOffset = offset;
    }
}

/*
 * Scrolls the material texture vertically at 0.03 UV units per second, resetting the x offset to 0
 * and keeping the mesh on the Cloud sorting layer every frame.
 */
using UnityEngine;

//배경 스크롤(일반);
public class CloudScript : MonoBehaviour
{
    public const float speed = 0.03f;

    private MeshRenderer meshRenderer;
    private Material material;

    void Awake()
    {
        meshRenderer = GetComponent<MeshRenderer>();
        material = meshRenderer.material;
    }

    // Update is called once per frame
    //실행
    void Update()
    {
        meshRenderer.sortingLayerName = "Cloud";
        Vector2 offset = material.mainTextureOffset;
        offset.Set(0, offset.y + speed * Time.deltaTime);
        material.mainTextureOffset = offset;
    }
}

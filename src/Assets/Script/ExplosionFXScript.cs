/*
 * Destroys this particle object once its main duration ends and draws it on the Particle layer.
 */
using UnityEngine;

public class ExplosionFXScript : MonoBehaviour
{
    void Awake()
    {
        //파티클 재생 완료시 제거
        Destroy(this.gameObject, this.GetComponent<ParticleSystem>().main.duration);
        this.GetComponent<Renderer>().sortingLayerName = "Particle";
    }
}

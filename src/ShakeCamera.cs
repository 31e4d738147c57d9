/*
 * Shakes this object's position and rotation around a saved pose, with the strength fading each
 * frame until it reaches zero.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
    private Vector3 originPosition;
    private Quaternion originRotation;
    public float shake_decay;
    public float shake_intensity;

    void Start()
    {
        shake_decay = .5f;
        shake_intensity = 1f;
        // Shake overwrites the values just set, leaving intensity 0.3 and decay 0.002.
        Shake(); 
    }
    void Update()
    {
        if (shake_intensity > 0)
        {
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            transform.rotation = new Quaternion(
            originRotation.x +Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            // Decay is per frame, so 0.3 at 0.002 lasts about 150 frames.
            shake_intensity -= shake_decay;
        }
    }
    void Shake()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = .3f;
        shake_decay = 0.002f;
    }
}

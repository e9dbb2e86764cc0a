using UnityEngine;

public class RagnarFly : MonoBehaviour {

    Vector3 originalPosition;

    public float  waveAmplitude;
    public float waveSpeed;

    // Use this for initialization
    void Start()
    {
        originalPosition = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        // Bobs around the local start: y swings by ±waveAmplitude with a period of 2π/waveSpeed
        // seconds.
        transform.localPosition = new Vector3(originalPosition.x, originalPosition.y + Mathf.Sin(Time.time * waveSpeed) * waveAmplitude, originalPosition.z);
    }
}

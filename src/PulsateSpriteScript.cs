/*
 * Once StartPulsateIcon is called, each Update multiplies the scale the object had at Awake by 1 +
 * 0.1·sin(6t), so it stays between 0.9 and 1.1 times.
 */
using UnityEngine;

/// <summary>
/// Once started, pulses the object's scale while the object is active.
/// </summary>
public class PulsateSpriteScript : MonoBehaviour
{
    private float pulsateAmount = 0.1f;
    private float pulsateSpeed = 6f;
    private bool pulsating;
    private float pulsateTimer;
    private Vector3 startScale;

    void Awake()
    {
        startScale = transform.localScale;
    }

    public void StartPulsateIcon()
    {
        pulsating = true;
        pulsateTimer = 0;
    }

    void Update()
    {
        if (pulsating)
        {
            pulsateTimer += Time.deltaTime;
            // One cycle takes 2π/6 seconds, about 1.05.
            transform.localScale = startScale * (1 + pulsateAmount * (float)System.Math.Sin(pulsateSpeed * pulsateTimer));
        }
    }
}

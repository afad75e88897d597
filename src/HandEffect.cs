/*
 * Makes the hand hint follow horizontal motion. Each frame while the left system plays, the x
 * position is compared with the last frame. Moving right emits only from the right system at 1.8
 * per second; moving left or standing still emits only from the left system.
 */
using UnityEngine;

public class HandEffect : MonoBehaviour {
    public ParticleSystem left;
    public ParticleSystem right;

    ParticleSystem.EmissionModule leftEmi;
    ParticleSystem.EmissionModule rightEmi;

    float x;

	// Use this for initialization
	void Start () {
        leftEmi = left.emission;
        rightEmi = right.emission;
	}
	
	// Update is called once per frame
	void Update () {
		if (left.isPlaying)
        {
            if (transform.position.x - x > 0)
            {
                leftEmi.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
                rightEmi.rateOverTime = new ParticleSystem.MinMaxCurve(1.8f);
            }
            else
            {
                leftEmi.rateOverTime = new ParticleSystem.MinMaxCurve(1.8f);
                rightEmi.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
            }
            x = transform.position.x;
        }
    }
}

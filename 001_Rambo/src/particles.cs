using UnityEngine;

public class particles : MonoBehaviour {
	public ParticleSystem p_System;
    /// <summary>
    /// Length 1, so at most one particle is copied per frame.
    /// </summary>
    ParticleSystem.Particle[] _partilce = new ParticleSystem.Particle[1];
	// Update is called once per frame
	void Update () {
        // The returned count is ignored, so with no live particles the logged position is whatever
        // the buffer already held.
        p_System.GetParticles(_partilce);
        Debug.Log(_partilce[0].position);

	}
}

/*
 * A distortion effect that plays its particle system where it is asked to.
 */
using UnityEngine;

public class DistortionWave : MonoBehaviour {

	public void PlayAtPos (Vector3 pos)
	{
		transform.position = pos;
		GetComponent<ParticleSystem>().Play();
	}
}

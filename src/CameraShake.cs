/*
 * Shakes its transform around its rest position, fading over the duration. The offset is put on
 * after everything else has moved the transform and taken off again at the next frame.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public static CameraShake script;

	float amount;
	float duration;
	float time;
	Vector3 offset;

	void Awake ()
	{
		script = this;
	}

	public void Shake (float amount, float duration)
	{
		this.amount = amount;
		this.duration = duration;
		time = 0;
	}

	void Update ()
	{
		transform.localPosition -= offset;
		offset = Vector3.zero;
	}

	void LateUpdate ()
	{
		if (time < duration) {
			offset = Random.insideUnitSphere * amount * (1 - time / duration);
			transform.localPosition += offset;
			time += Time.deltaTime;
		}
	}
}

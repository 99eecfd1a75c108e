/*
 * Moves the object up and down around its starting height as a sine wave with amplitude k and
 * speed sp.
 */
using UnityEngine;

public class AnimDeep : MonoBehaviour {
	public float k;
	float vy;
	public float sp;
	float t;

	void Awake () {
		vy = transform.position.y;
	}
	
	void Update () {
		t += Time.deltaTime;
		transform.position = new Vector3(transform.position.x, vy + Mathf.Sin(t * sp) * k, transform.position.z);
	}
}

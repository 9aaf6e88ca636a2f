/*
 * Drops a tile after a delay and spins it until it falls below y -100, then destroys it. The delay
 * depends on distance from CubeControl: max(0, 10 - |d|/10), where d is the x gap for tiles far
 * left of the cube and the z gap otherwise. A gap of 30 gives a delay of 7, and 100 or more gives
 * none. The timer adds 1 per Update, so the delay counts frames, not seconds.
 */
using UnityEngine;

public class SmashingFall : MonoBehaviour {
	public float startTime;
	public float accelerator;
	private float speed;
	private float rotationSpeed;
	private float timer;

	void Start () {
		if (transform.position.x < CubeControl.Instance.transform.position.x - 10) {
			startTime = Mathf.Max (0,10 - Mathf.Abs (((CubeControl.Instance.transform.position.x) - transform.position.x) / 10));
		} else {
			startTime = Mathf.Max (0,10 - Mathf.Abs (((CubeControl.Instance.transform.position.z) - transform.position.z) / 10));
		}
		// Spin picks a random direction and a rate of 50–200 degrees per second on all three axes.
		rotationSpeed = Mathf.Sign (Random.Range (-1f, 1f)) * Random.Range (50f, 200f);
		speed = Random.Range (80f, 150f);

		if (GetComponent<Animator> () != null) {
			// Disabling the Animator keeps it from overriding the scripted fall.
			GetComponent<Animator> ().enabled = false;
		}
	}

	void Update () {
			if (timer < startTime) {
				timer += 1;
			} else {
				// accelerator multiplies speed every frame, so the fall compounds per frame
				// whatever the frame rate.
				speed *= accelerator;
				transform.position -= new Vector3(0, speed * Time.deltaTime, 0);
				transform.Rotate(new Vector3(rotationSpeed * Time.deltaTime, rotationSpeed * Time.deltaTime, rotationSpeed * Time.deltaTime));
			}
        if (transform.position.y <= -100) {
			Destroy (gameObject);
		}
	}
}

/*
 * Starts the moving spikes animation at a random normalized time between 0 and 1, so instances do
 * not play in step.
 */
using UnityEngine;

public class RandomAnimationStart : MonoBehaviour {


	void Start () {

		GetComponent<Animator>().Play("moving_spikes_anim",-1,Random.Range(0.0f,1.0f));
	}

}

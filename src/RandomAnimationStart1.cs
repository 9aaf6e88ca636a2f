using UnityEngine;

public class RandomAnimationStart1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		GetComponent<Animator>().Play("smashing_spikes_anim",-1,Random.Range(0.0f,1.0f));
	}

}

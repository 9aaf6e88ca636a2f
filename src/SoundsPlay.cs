/*
 * Gives scene objects, such as UI events, a component that forwards a sound number to the shared
 * Sounds instance.
 */
using UnityEngine;

public class SoundsPlay : MonoBehaviour {

	public void playSound(int nr){
		Sounds.Instance.playSound (nr);
	}
	public void playSoundQueue(int nr){
		Sounds.Instance.playSoundQueue (nr);
	}
	public void playSoundPitched(int nr){
		Sounds.Instance.playSoundPitched (nr);
	}
}

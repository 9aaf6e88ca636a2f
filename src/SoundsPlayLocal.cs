using UnityEngine;

/// <summary>
/// Plays the AudioSources on this object by index, with the same mute check and play modes as
/// Sounds. It looks up the component array again on every call.
/// </summary>
public class SoundsPlayLocal : MonoBehaviour {
	public void playSound(int nr){
		if (PlayerPrefs.GetInt ("mute") <= 0) {
			GetComponents<AudioSource>()[nr].Play ();	
		}
	}

	public void playSoundQueue (int nr) {
		if (PlayerPrefs.GetInt ("mute") <= 0) {
			if(!GetComponents<AudioSource>()[nr].isPlaying){
				GetComponents<AudioSource>()[nr].Play ();
			}
		}
	}

	public void playSoundPitched(int nr) {
		if (PlayerPrefs.GetInt ("mute") <= 0) {
			// Pitch is drawn from 0.9 to 1.1 and stays on that source afterwards.
			GetComponents<AudioSource>()[nr].pitch = Random.Range(0.9f,1.1f);
			GetComponents<AudioSource>()[nr].Play ();	
		}
	}
}

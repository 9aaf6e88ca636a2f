/*
 * Plays sounds through a fixed bank of AudioSources on this object, each bound to a clip in Awake.
 * Every play method does nothing while PlayerPrefs "mute" is above 0. The methods differ in how
 * they treat a source that is still playing: restart it, skip it, pick a free one from a pool, or
 * vary its pitch.
 */
using UnityEngine;

public class Sounds : MonoBehaviour {
	public static Sounds Instance {get;private set;}

	/// <summary>
	/// Indexed directly by the sound number, so the object needs at least 27 AudioSource components
	/// or Awake throws.
	/// </summary>
	private AudioSource[] audios;
	//[0]Cube snap //[1]Cube fall //[2]Cube Smash on moving spikes //[3]Cube Smash on falling spikes
	//[4]No move //[5]Button click //[6]Gem collect //[7]Gems Add //[8]UI - End buttons pulse
	//[9]Char snap //[10]NotEnoughtGems //[11]CubeSnap1 //[12]CubeSnap2 //[13]CubeSnap3
	//[14]Pause //[15]Unpause //[16]CubeJumpBegin //[17]CubeJumpChange //[18]MenuSwoosh - popoupOpen
	//[19]GiftSound //[20]AddGemsInBtn //[21]unlockChar1 (normal) //[22] unlockChar2 (chime) //[23]CubeSnap4
	//[24]CubeSnap5 //[25] CubeSnap6 //[26] CubeSnap7
	public AudioClip nr0CubeSnap;
	/// <summary>
	/// Sources 11–13 and 23–26 reuse nr0CubeSnap, giving eight copies of the snap sound so several
	/// snaps can overlap.
	/// </summary>
	public AudioClip nr1CubeFall;
	public AudioClip nr2CubeSmashMovingSpikes;
	public AudioClip nr3CubeSmashFallingSpikes;
	public AudioClip nr4NoMove;
	public AudioClip nr5ButtonClick;
	public AudioClip nr6GemCollect;
	public AudioClip nr7GemsAdd;
	public AudioClip nr8UIEndButtonsPulse;
	public AudioClip nr9CharSnap;
	public AudioClip nr10NotEnoughGems;
	public AudioClip nr11CubeSnap1;
	public AudioClip nr12CubeSnap2;
	public AudioClip nr13CubeSnap3;
	public AudioClip nr14Pause;
	public AudioClip nr15Unpause;
	public AudioClip nr16CubeJumpBegin;
	public AudioClip nr17CubeJumpChange;
	public AudioClip nr18MenuSwoosh;
	public AudioClip nr19GiftSound;
	public AudioClip nr20AddGemsInBtn;
	public AudioClip nr21unlockChar1;
	public AudioClip nr22unlockChar2;

	public float snapPitchChange;
	public float currentSnapPitch;

	void Awake () {
		Instance = this;
		audios = GetComponents<AudioSource> ();
		audios [0].clip = nr0CubeSnap;
		audios [1].clip = nr1CubeFall;
		audios [2].clip = nr2CubeSmashMovingSpikes;
		audios [3].clip = nr3CubeSmashFallingSpikes;
		audios [4].clip = nr4NoMove;
		audios [5].clip = nr5ButtonClick;
		audios [6].clip = nr6GemCollect;
		audios [7].clip = nr7GemsAdd;
		audios [8].clip = nr8UIEndButtonsPulse;
		audios [9].clip = nr9CharSnap;
		audios [10].clip = nr10NotEnoughGems;
		audios [11].clip = nr0CubeSnap;
		audios [12].clip = nr0CubeSnap;
		audios [13].clip = nr0CubeSnap;
		audios [14].clip = nr14Pause;
		audios [15].clip = nr15Unpause;
		audios [16].clip = nr16CubeJumpBegin;
		audios [17].clip = nr17CubeJumpChange;
		audios [18].clip = nr18MenuSwoosh;
		audios [19].clip = nr19GiftSound;
		audios [20].clip = nr20AddGemsInBtn;
		audios [21].clip = nr21unlockChar1;
		audios [22].clip = nr22unlockChar2;
		audios [23].clip = nr0CubeSnap;
		audios [24].clip = nr0CubeSnap;
		audios [25].clip = nr0CubeSnap;
		audios [26].clip = nr0CubeSnap;
	}
	/// <summary>
	/// Play restarts the source if it is already playing.
	/// </summary>
	public void playSound (int nr) {
		if (PlayerPrefs.GetInt ("mute") <= 0) {
			audios[nr].Play ();	
		}
	}
	/// <summary>
	/// Uses the first idle source among 0, 11, 12, 13 and 23–26, always at currentSnapPitch. If all
	/// eight are busy, this snap is dropped.
	/// </summary>
	public void playSoundSnap (int nr) {
		if (PlayerPrefs.GetInt ("mute") <= 0) {
			if (!audios [0].isPlaying) {
				audios [0].pitch = currentSnapPitch;
				audios [0].Play ();	
			} else if (!audios[11].isPlaying) {
				audios [11].pitch = currentSnapPitch;
				audios [11].Play ();	
			} else if (!audios[12].isPlaying) {
				audios [12].pitch = currentSnapPitch;
				audios [12].Play ();	
			} else if (!audios[13].isPlaying) {
				audios [13].pitch = currentSnapPitch;
				audios [13].Play ();	
			} else if (!audios[23].isPlaying) {
				audios [23].pitch = currentSnapPitch;
				audios [23].Play ();	
			} else if (!audios[24].isPlaying) {
				audios [24].pitch = currentSnapPitch;
				audios [24].Play ();	
			} else if (!audios[25].isPlaying) {
				audios [25].pitch = currentSnapPitch;
				audios [25].Play ();	
			} else if (!audios[26].isPlaying) {
				audios [26].pitch = currentSnapPitch;
				audios [26].Play ();	
			}
		}
	}
	public void playSoundQueue (int nr) {//Does not add to queue - does not play if sound is already playing.
		if (PlayerPrefs.GetInt ("mute") <= 0) {
			if(!audios[nr].isPlaying){
				audios[nr].Play ();	
			}
		}
	}
	/// <summary>
	/// Picks a pitch between 0.9 and 1.1 each call, and it stays on that source for later plays.
	/// </summary>
	public void playSoundPitched(int nr) {
		if (PlayerPrefs.GetInt ("mute") <= 0) {
			audios [nr].pitch = Random.Range(0.9f,1.1f);
			audios[nr].Play ();	
		}
	}
}

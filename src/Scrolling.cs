/*
 * Lets the player drag the character row sideways with momentum, then snaps it to the nearest
 * slot. Awake marks "char1" as unlocked and lays the children out distance apart. updateAppearance
 * records which slots are unlocked and gives each one its mesh and texture from CubeControl. Every
 * Update clamps the row, works out selected from its x, sets the button sprite and label, and
 * pushes the centred child toward the camera. It then applies the drag speed or lets it decay.
 * greitis and selected are public statics.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Scrolling : MonoBehaviour {
	public float slowDown = 0.95f;
	public float speed = 5f;
	public float sensitivity = 0.1f;

	public Image btn;
	public Sprite locked;
	public Sprite unlocked;
	public Sprite fb;

	public Texture cubeDisabled;

	Vector2 currentPosition;
	Vector2 lastPosition;
	Vector2 deltaPosition;

	public static Scrolling Instance {get;private set;}

	public float distance;
	private bool triggered;

	public static float greitis;
	private int total;
	private float adjuster;
	private List<int> isLocked;

	public static int selected;
	private int oldSelected;

	void Awake () {
		if (PlayerPrefs.GetInt ("char1") != 1) {
			PlayerPrefs.SetInt ("char1", 1);
			PlayerPrefs.Save ();
		}
		// Scales drag speed to the screen's shorter side: on a 1080x1920 screen it is 500/1080 ≈
		// 0.463.
		adjuster = 500f / Mathf.Min (Screen.width, Screen.height);
		isLocked = new List <int> ();
		Instance = this;
		for(int i = 0; i<transform.childCount; i++){
			Transform child0 = transform.GetChild (i).transform;
			// Slot i sits at x = i*distance, so the row's x of -i*distance centres slot i.
			child0.localPosition = new Vector3(i*distance, 5, 0);
			isLocked.Add (0);
		}
		greitis = 0f;
		total = transform.childCount;
		updateAppearance ();
	}

	/// <summary>
	/// Needs at least as many children as CubeControl.individualCubeTextures. Setting .material
	/// gives each renderer its own material instance, so textures do not leak between slots.
	/// </summary>
	public void updateAppearance(){
		//Pridedme tiles, kuria bus blokada
		isLocked = new List <int> ();
		isLocked.Clear ();
		for(int i = 0; i<transform.childCount; i++){
			isLocked.Add (0);
		}
		// Starts at 1 because slot 0 keeps its own look and is forced unlocked below.
		for (int i = 1; i<CubeControl.Instance.individualCubeTextures.Count; i++) {
			Transform child0 = transform.GetChild (i).GetChild(0).transform;
			child0.gameObject.GetComponent<MeshFilter>().sharedMesh = CubeControl.Instance.cubeMeshFilters[i].sharedMesh;
			if (PlayerPrefs.GetInt ("char" + i) >= 1) {
				isLocked[i] = 1;
				child0.GetComponent<MeshRenderer> ().material.mainTexture = CubeControl.Instance.individualCubeTextures [i];
			} else {
				isLocked[i] = 0;
				child0.GetComponent<MeshRenderer> ().material.mainTexture = cubeDisabled;
			}
		}
		isLocked[0] = 1;
	}
	
	void OnEnable () {
		selected = PlayerPrefs.GetInt ("selectedChar");
		oldSelected = selected;
		btn.sprite = unlocked;
		for(int i = 0; i<transform.childCount; i++){
			Transform child0 = transform.GetChild (i).transform;
			child0.localPosition = new Vector3(i*distance, 5, 0);
		}
		// The saved character starts pulled 20 units toward the camera, matching where the unlock
		// slide leaves it.
		transform.GetChild (PlayerPrefs.GetInt ("selectedChar")).transform.localPosition = new Vector3(transform.GetChild (PlayerPrefs.GetInt ("selectedChar")).transform.localPosition.x, transform.GetChild (PlayerPrefs.GetInt ("selectedChar")).transform.localPosition.y, transform.GetChild (PlayerPrefs.GetInt ("selectedChar")).transform.localPosition.z - 20);
		updateAppearance ();
	}

	void Update () {
		// Clamps x to [-(total-1)*distance, 0]; with 5 slots of 30 that is [-120, 0].
		transform.position = new Vector3(Mathf.Clamp(transform.position.x,-(total-1)*distance, 0),transform.position.y,transform.position.z);
		selected = -Mathf.RoundToInt (transform.position.x / distance);
		if (selected != oldSelected) {
			Sounds.Instance.playSoundQueue (9);
			oldSelected = selected;
		}

		// Slot 0 always shows the unlocked sprite. A locked slot 1 shows the fb sprite, and other
		// locked slots show Refs.toUnlock as the label.
		if (selected == 0) {
			btn.sprite = unlocked;
			btn.GetComponentInChildren<Text> ().text = string.Empty;
		}else if (PlayerPrefs.GetInt ("char" + selected) <= 0) {
			if(selected !=1){
				btn.sprite = locked;
				btn.GetComponentInChildren<Text> ().text = string.Empty + Refs.toUnlock;
			} else {
				btn.sprite = fb;
				btn.GetComponentInChildren<Text> ().text = string.Empty;
			}
		} else {
			btn.sprite = unlocked;
			btn.GetComponentInChildren<Text> ().text = string.Empty;
		}

		//Lerp judejimas z pozicijos
		if (greitis != 0) {
			// Runs only while moving. Within distance-5 of centre, an unlocked child comes forward
			// up to 20 units and a locked one up to 10; at dx 5 that is -15 against -5.
			for (int i = 0; i < transform.childCount; i++) {
				Transform child0 = transform.GetChild (i).transform;
				if (child0.position.x - transform.parent.transform.localPosition.x > -(distance - 5)) {
					if (child0.position.x - transform.parent.transform.localPosition.x < distance - 5) {
						if (isLocked[i] >= 1)
							child0.localPosition = new Vector3 (child0.localPosition.x, child0.localPosition.y, Mathf.Clamp (Mathf.Abs (0 - child0.position.x + transform.parent.transform.localPosition.x) - 20, -20, 0));
						else
							child0.localPosition = new Vector3 (child0.localPosition.x, child0.localPosition.y, Mathf.Clamp (Mathf.Abs (0 - (child0.position.x - transform.parent.transform.localPosition.x)) - 10, -10, 0));
					} else {
						child0.localPosition = new Vector3 (child0.localPosition.x, child0.localPosition.y, Mathf.Clamp (Mathf.Abs (0 - (child0.position.x - transform.parent.transform.localPosition.x)) - 10, -10, 0));
					}
				} else {
					child0.localPosition = new Vector3 (child0.localPosition.x, child0.localPosition.y, Mathf.Clamp (Mathf.Abs (0 - (child0.position.x - transform.parent.transform.localPosition.x)) - 10, -10, 0));
				}
			}
		}

		// Drags only while no UI element is selected, so button presses do not scroll the row.
		if (Input.GetMouseButton(0) && EventSystem.current.currentSelectedGameObject == null) {
			currentPosition = Input.mousePosition;

			// On the first pressed frame the delta is zero, so a new press does not carry an old
			// offset.
			if (!triggered) {
				lastPosition = currentPosition;
				deltaPosition = currentPosition - lastPosition;
				greitis = speed;
				triggered = true;
			}
				
			// Speed is speed*dx*adjuster*sensitivity with the sign of dx. The delta used is the
			// one stored last frame, since it is updated after this.
			if (deltaPosition.x < 0) {
				greitis = speed;
				greitis = -Mathf.Abs (greitis * deltaPosition.x * adjuster * sensitivity);
			} else if (deltaPosition.x > 0) {
				greitis = speed;
				greitis = Mathf.Abs (greitis * deltaPosition.x * adjuster * sensitivity);
			} else {
				greitis = 0;
			}
			deltaPosition = currentPosition - lastPosition;
			lastPosition = currentPosition;
		} else {
			//Lerp judejimas los pozicijos neuzkauto scrollinimo
			for (int i = 0; i < transform.childCount; i++) {
				// Same forward push as while moving, applied every frame after release so the
				// centred child settles.
				Transform child0 = transform.GetChild (i).transform;
				if (child0.position.x - transform.parent.transform.localPosition.x > -(distance - 5)) {
					if (child0.position.x - transform.parent.transform.localPosition.x < distance - 5) {
						if (isLocked[i] >= 1)
							child0.localPosition = new Vector3 (child0.localPosition.x, child0.localPosition.y, Mathf.Clamp (Mathf.Abs (0 - child0.position.x + transform.parent.transform.localPosition.x) - 20, -20, 0));
						else
							child0.localPosition = new Vector3 (child0.localPosition.x, child0.localPosition.y, Mathf.Clamp (Mathf.Abs (0 - (child0.position.x - transform.parent.transform.localPosition.x)) - 10, -10, 0));
					} else {
						child0.localPosition = new Vector3 (child0.localPosition.x, child0.localPosition.y, Mathf.Clamp (Mathf.Abs (0 - (child0.position.x - transform.parent.transform.localPosition.x)) - 10, -10, 0));
					}
				} else {
					child0.localPosition = new Vector3 (child0.localPosition.x, child0.localPosition.y, Mathf.Clamp (Mathf.Abs (0 - (child0.position.x - transform.parent.transform.localPosition.x)) - 10, -10, 0));
				}
			}

			triggered = false;
			// Decays by slowDown each frame: at 0.95, a speed of 100 drops below 10 after about 45
			// frames. Then the row eases 10% per frame toward the selected slot, with its local y
			// and z reset to 0.
			greitis *= slowDown;
			if (Mathf.Abs (greitis) < 10) {
				greitis = 0;
				transform.localPosition = new Vector3 (Mathf.Lerp (transform.localPosition.x, -selected * distance, 0.1f), 0, 0);
			}
		}
		// Speed is applied to the world position, scaled by frame time.
		transform.position += new Vector3(greitis * Time.deltaTime,0,0);
	}
}

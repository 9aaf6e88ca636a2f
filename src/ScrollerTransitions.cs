/*
 * Drives the character row's scripted moves: sliding in from off-screen, sliding out, and the
 * unlock sequence. Restart resets the children, parks the row left of every slot and sets
 * scrollIn. Update then moves the row right until it reaches the saved "selectedChar" slot, hands
 * control to the Scrolling component and disables itself. scrollOut and unlockChar are public
 * flags set from outside. scrollOut slides the row back to the parked spot and starts WallScale.
 * unlockChar eases the row onto the selected slot, slides that character forward to z -20, then
 * plays its unlock jump once.
 */
using UnityEngine;

public class ScrollerTransitions : MonoBehaviour {
	/// <summary>
	/// Captured in Awake, so Restart and the final snaps reuse the row's original y and z.
	/// </summary>
	private Vector3 startPos;
	public float speed;
	public float lerpSpeed;
	public float slideForwardSpeed;
	private bool scrollIn;
	public bool scrollOut;
	public bool unlockChar;
	private bool slideForward;
	private bool animateJump;
	private int selected;
	private int oldSelected;

	public static ScrollerTransitions Instance {get;private set;}

	void Awake () {
		Instance = this;
		startPos = transform.localPosition;
	}

	public void Restart(){

		for(int i = 0; i<transform.childCount; i++){
			transform.GetChild(i).gameObject.SetActive(true);
			// Clears any z offset left by Scrolling or the unlock slide, so every slot starts
			// flat.
			transform.GetChild(i).transform.localPosition = new Vector3 (transform.GetChild (i).transform.localPosition.x, transform.GetChild (i).transform.localPosition.y, 0);
			Transform child0 = transform.GetChild (i).GetChild (0).transform;
			child0.localPosition = new Vector3 (child0.localPosition.x, child0.localPosition.y, 0);
			child0.gameObject.GetComponent<MeshRenderer> ().enabled = true;
		}
		// Child 1 of character 1 is shown only while "char1" is below 1.
		if (PlayerPrefs.GetInt ("char1") >= 1) {
			Refs.Instance.charSelect.transform.GetChild (0).GetChild(1).GetChild(1).gameObject.SetActive (false);
		} else {
			Refs.Instance.charSelect.transform.GetChild (0).GetChild(1).GetChild(1).gameObject.SetActive (true);
		}

		selected = PlayerPrefs.GetInt ("selectedChar");
		oldSelected = selected;
		// The saved character is hidden while the row travels and shown again once the row reaches
		// its slot.
		Refs.Instance.charSelect.transform.GetChild (0).GetChild (selected).gameObject.SetActive (false);

		// Parked x is left of every slot: with distance 30 and 5 children it is -30*5-80 = -230.
		transform.localPosition = new Vector3(-Scrolling.Instance.distance*transform.childCount-80,startPos.y,startPos.z);
		scrollIn = true;
	}
	void Update () {
		if (scrollIn) {
			transform.localPosition += new Vector3 (speed * Time.deltaTime, 0, 0);
			// Slot index from world x: x = -65 with distance 30 gives -round(-2.17) = 2, and each
			// change of slot plays sound 9.
			selected = -Mathf.RoundToInt (transform.position.x / Scrolling.Instance.distance);
			if (selected != oldSelected) {
				Sounds.Instance.playSound (9);
				oldSelected = selected;
			}
			// Arrival is checked against the saved slot; the row is snapped exactly onto it so
			// Scrolling starts aligned.
			if (transform.localPosition.x >= -PlayerPrefs.GetInt ("selectedChar") * Scrolling.Instance.distance) {
				Refs.Instance.charSelect.transform.GetChild (0).GetChild (PlayerPrefs.GetInt ("selectedChar")).gameObject.SetActive (true);
				transform.localPosition = new Vector3 (-PlayerPrefs.GetInt ("selectedChar") * Scrolling.Instance.distance, startPos.y, startPos.z);
				// Disabling this component and enabling Scrolling in the same frame passes drag
				// control over without a frame where both move the row.
				gameObject.GetComponent<ScrollerTransitions> ().enabled = false;
				gameObject.GetComponent<Scrolling> ().enabled = true;
				scrollIn = false;
				Refs.Instance.UICharSelect.SetActive (true);
				CubeControl.Instance.gameObject.SetActive (false);
			}
		}
		if (scrollOut) {
			transform.localPosition -= new Vector3 (speed * Time.deltaTime, 0, 0);
			// Same parked x as Restart, so a later Restart slides in from where this left off.
			if (transform.localPosition.x <= -Scrolling.Instance.distance * transform.childCount - 80) {
				transform.localPosition = new Vector3 (-Scrolling.Instance.distance * transform.childCount- 80, startPos.y, startPos.z);
				gameObject.GetComponent<ScrollerTransitions> ().enabled = false;
				scrollOut = false;
				Refs.Instance.charSelect.SetActive (false);
				Refs.Instance.additionalTiles.SetActive (false);
				WallScale.Instance.enabled = true;
				WallScale.Instance.enableMeshes ();
				WallScale.Instance.scaleUp = true;
			}
		}
		if(unlockChar){
			transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(-PlayerPrefs.GetInt("selectedChar")*Scrolling.Instance.distance,transform.localPosition.y,transform.localPosition.z),lerpSpeed *Time.deltaTime);
				for(int i = 0; i<transform.childCount; i++){
					Transform child0 = transform.GetChild (i).transform;
					// Only children within distance-5 of the parent's x are pushed forward: z =
					// clamp(|dx|-10, -10, 0), so dx 0 gives -10, dx 4 gives -6 and dx 10 or more
					// gives 0.
					if(child0.position.x - transform.parent.transform.localPosition.x > -(Scrolling.Instance.distance-5)){
						if(child0.position.x - transform.parent.transform.localPosition.x < Scrolling.Instance.distance-5){
						child0.localPosition = new Vector3(child0.localPosition.x,child0.localPosition.y,Mathf.Clamp(Mathf.Abs(0-(child0.position.x - transform.parent.transform.localPosition.x))-10,-10,0));
						}
					}
				}

			// The lerp only approaches the target, so it is accepted within ±0.5 units and then
			// snapped.
			if (transform.localPosition.x >= -PlayerPrefs.GetInt ("selectedChar") * Scrolling.Instance.distance - 0.5f){
				if (transform.localPosition.x <= -PlayerPrefs.GetInt ("selectedChar") * Scrolling.Instance.distance + 0.5f) {
					slideForward = true;
					transform.localPosition = new Vector3 (-PlayerPrefs.GetInt ("selectedChar") * Scrolling.Instance.distance, startPos.y, startPos.z);
					unlockChar = false;
				}
			}
		}
		if (slideForward) {
			Refs.Instance.charSelect.transform.GetChild (0).GetChild (PlayerPrefs.GetInt ("selectedChar")).transform.localPosition += new Vector3 (0, 0, -slideForwardSpeed * Time.deltaTime);

			// The slide stops at z -20 and is clamped there before the jump starts.
			if (Refs.Instance.charSelect.transform.GetChild (0).GetChild (PlayerPrefs.GetInt ("selectedChar")).transform.localPosition.z <= -20) {
				Refs.Instance.charSelect.transform.GetChild (0).GetChild (PlayerPrefs.GetInt ("selectedChar")).localPosition = new Vector3 (Refs.Instance.charSelect.transform.GetChild (0).GetChild (PlayerPrefs.GetInt ("selectedChar")).localPosition.x, Refs.Instance.charSelect.transform.GetChild (0).GetChild (PlayerPrefs.GetInt ("selectedChar")).localPosition.y, -20);
				slideForward = false;
				animateJump = true;
			}
		}
		if (animateJump) {
			// Turning the component off first means the jump animation is started exactly once.
			gameObject.GetComponent<ScrollerTransitions> ().enabled = false;
			animateJump = false;
			Instance.enabled = false;
			slideForward = false;
			Refs.Instance.charSelect.transform.GetChild (0).GetChild (PlayerPrefs.GetInt ("selectedChar")).GetChild(0).GetComponent<Animator> ().Play ("unlockJump1",-1,0f);
		}
	}
}

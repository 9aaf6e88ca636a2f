/*
 * Re-enables character-select scrolling and its buttons, and hides this mesh while its x lies
 * outside -70 to 110.
 */
using UnityEngine;

public class ReturnScrolling : MonoBehaviour {
	MeshRenderer mesh;
	// Use this for initialization
	void Start () {
		mesh = GetComponent<MeshRenderer> ();
	}

	public void returnScrolling(){
		Scrolling.Instance.enabled = true;
		Refs.Instance.enableButtons (Refs.Instance.UICharSelect);
		// Clearing any pending dis trigger first keeps it from firing after app.
		Refs.Instance.UICharSelect.GetComponent<Animator> ().ResetTrigger ("dis");
		Refs.Instance.UICharSelect.GetComponent<Animator> ().SetTrigger ("app");
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x < -70 || transform.position.x > 110) {
						mesh.enabled = false;
				} else {
			if(!mesh.enabled)
						mesh.enabled = true;
				}
	}
}

/*
 * Shrinks the map's walls before the character select and grows them back after it. Restart shrinks
 * them to nothing, hides their meshes, shows the character row and its tiles and lets
 * ScrollerTransitions slide the row in. enableMeshes shows the walls again, and scaleUp grows them to
 * full size. The component turns itself off when a change is done.
 */
using UnityEngine;

public class WallScale : MonoBehaviour {
	public static WallScale Instance {get; private set;}
	public bool scaleUp;
	public float scaleSpeed;
	private bool scaleDown;
	private float scale = 1f;

	void Awake () {
		Instance = this;
	}

	public void Restart(){
		scaleUp = false;
		scaleDown = true;
	}

	public void enableMeshes(){
		setMeshes (true);
	}

	private void setMeshes(bool show){
		foreach (GameObject wall in MapGenerator.Instance.walls) {
			foreach (MeshRenderer mesh in wall.GetComponentsInChildren<MeshRenderer>()) {
				mesh.enabled = show;
			}
		}
	}

	private void setScale(){
		foreach (GameObject wall in MapGenerator.Instance.walls) {
			foreach (Transform child in wall.transform) {
				child.localScale = new Vector3 (scale, scale, scale);
			}
		}
	}

	void Update () {
		if (scaleDown) {
			scale = Mathf.Max (0f, scale - scaleSpeed * Time.deltaTime);
			setScale ();
			if (scale <= 0f) {
				scaleDown = false;
				setMeshes (false);
				Refs.Instance.charSelect.SetActive (true);
				Refs.Instance.additionalTiles.SetActive (true);
				ScrollerTransitions.Instance.enabled = true;
				ScrollerTransitions.Instance.Restart ();
				enabled = false;
			}
		}
		if (scaleUp) {
			scale = Mathf.Min (1f, scale + scaleSpeed * Time.deltaTime);
			setScale ();
			if (scale >= 1f) {
				scaleUp = false;
				enabled = false;
			}
		}
	}
}

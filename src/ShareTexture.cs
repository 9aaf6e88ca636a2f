/*
 * Fills the share panel each time it is enabled. On a first run the image and picture are hidden.
 * Otherwise the picture shows cameraSmall's render target, and child 1 is shown only while the
 * static gems flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareTexture : MonoBehaviour {
	public static bool gems = false;

	void OnEnable () {
		if (!Refs.firstTime) {
			transform.GetComponent<Image> ().enabled = true;
			transform.GetChild(0).GetComponent<RawImage> ().enabled = true;
			transform.GetChild(0).GetComponent<RawImage> ().texture = Refs.Instance.cameraSmall.GetComponent<Camera>().targetTexture;
			if (gems) {
				transform.GetChild (1).gameObject.SetActive (true);
			}else {
				transform.GetChild (1).gameObject.SetActive (false);
			}
		} else {
			transform.GetComponent<Image> ().enabled = false;
			transform.GetChild(0).GetComponent<RawImage> ().enabled = false;
			transform.GetChild (1).gameObject.SetActive (false);
		}
	}
}

/*
 * Resets after a loss: it locks and hides the pause button, then restarts the map, the camera and
 * the cube. changeCube puts the selected character's mesh and texture on the first child.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	public void gameOver(){
		Refs.Instance.disableButtons (Refs.Instance.UIPauseButton);
		Refs.Instance.UIPauseButton.SetActive (false);
		MapGenerator.Instance.Restart ();
		Camera.main.transform.GetComponent<CameraFollow> ().restart ();
		CubeControl.Instance.RestartGameOver();
	}

	public void changeCube(){
		// Character 0 uses the map's current standard texture instead of a texture of its own.
		if (PlayerPrefs.GetInt ("selectedChar") != 0) {
			transform.GetChild (0).GetComponent<MeshFilter> ().sharedMesh = CubeControl.Instance.cubeMeshFilters [PlayerPrefs.GetInt ("selectedChar")].sharedMesh;
			transform.GetChild (0).GetComponent<MeshRenderer> ().material.mainTexture = CubeControl.Instance.individualCubeTextures [PlayerPrefs.GetInt ("selectedChar")];
		} else {
			transform.GetChild (0).GetComponent<MeshFilter> ().sharedMesh = CubeControl.Instance.cubeMeshFilters [PlayerPrefs.GetInt ("selectedChar")].sharedMesh;
			transform.GetChild (0).GetComponent<MeshRenderer> ().material.mainTexture  = CubeControl.Instance.standardTextures[MapGenerator.Instance.standardTexture];
		}
	}

}

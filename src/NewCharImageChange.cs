/*
 * Sets the second child's image to the selected cube's sprite, replays the cube jump and
 * re-enables the menu buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewCharImageChange : MonoBehaviour {

	void unlockHero(){
		transform.GetChild (1).GetComponent<Image> ().sprite = CubeControl.Instance.cubeSprites[PlayerPrefs.GetInt("selectedChar")];
	}

	void jumpCube(){
		CubeControl.Instance.GetComponentInChildren<Animator> ().Play ("cube_jump", -1, 0f);
		Refs.Instance.enableButtons (Refs.Instance.UIButtons);
	}

}

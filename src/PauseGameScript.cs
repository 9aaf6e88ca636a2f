/*
 * Pauses through the pause button, but only while CubeControl is enabled and the game is not
 * already paused.
 */
using UnityEngine;

public class PauseGameScript : MonoBehaviour {

	public void PauseGame(string msg)
	{
		if(CubeControl.Instance.enabled && !Refs.paused)
		{
			Refs.Instance.UIPauseButton.GetComponentInChildren<Btn_pause>().pause();
		}
	}
} 

/*
 * Resumes play from the pause menu. It unpauses every AudioSource on the Sounds object, clears
 * Refs.paused, sets Time.timeScale back to 1, replaces the pause panel with the pause button and
 * sets CubeControl's toFinish flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Btn_unpause : MonoBehaviour
{
    public void unpause()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("Button", "Resume");
        Prime31.FlurryAnalytics.logEvent("Button pressed", dict, false);


        Sounds.Instance.playSound(15);

        AudioSource[] audios = Sounds.Instance.GetComponents<AudioSource>();
        foreach (AudioSource audio in audios) audio.UnPause();
        Refs.paused = false;
        Time.timeScale = 1f;
        Refs.Instance.UIBackground.SetActive(false);
        Refs.Instance.UIPauseButton.SetActive(true);
        Refs.Instance.UIPause.SetActive(false);
        CubeControl.Instance.toFinish = true;
    }
}

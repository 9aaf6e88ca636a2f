/*
 * Closes the main tutorial and restores the screen it covered. Before any game has been played
 * that is the logo panel; otherwise it is the end panel, with its appear animation restarted from
 * the first frame. The main buttons and the gems panel are restored as well.
 */
using System.Collections.Generic;
using UnityEngine;

public class Btn_tutorialMainClose : MonoBehaviour {

    public void tutorialClose()
    {
        Sounds.Instance.playSound(5);

        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("Button", "Tutorial Close");

        Refs.Instance.UIButtons.SetActive(true);

        if (Refs.firstTime)
            Refs.Instance.UILogo.SetActive(true);
        else
        {
            Refs.Instance.UIEnd.SetActive(true);
            Refs.Instance.UIEnd.GetComponent<Animator>().Play("ui_end_appear", -1, 0f);
        }

        Refs.Instance.UIGems.SetActive(true);

        Refs.Instance.enableButtons(Refs.Instance.UIButtons);

        Refs.Instance.UITutorialMain.SetActive(false);

        Prime31.FlurryAnalytics.logEvent("Button pressed", dict, false);
    }
}

/*
 * Opens the main tutorial screen. It plays a click sound, disables the end-screen and main button
 * groups, hides the main, logo, end and gems panels, shows the tutorial panel and logs the press
 * as an analytics event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Btn_tutorial : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void tutorial()
    {
        Sounds.Instance.playSound(5);

        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("Button", "Tutorial");

        Refs.Instance.disableButtons(Refs.Instance.UIEnd);
        Refs.Instance.disableButtons(Refs.Instance.UIButtons);

        Refs.Instance.UIButtons.SetActive(false);
        Refs.Instance.UILogo.SetActive(false);
        Refs.Instance.UIEnd.SetActive(false);
        Refs.Instance.UIGems.SetActive(false);
        Refs.Instance.UITutorialMain.SetActive(true);

        Prime31.FlurryAnalytics.logEvent("Button pressed", dict, false);
    }

    /// <summary>
    /// While held, the button enlarges to 1.2, and it returns to 1 on release, but only when it is
    /// interactable.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (GetComponent<Button>().interactable == true)
            transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (GetComponent<Button>().interactable == true)
            transform.localScale = new Vector3(1f, 1f, 1f);
    }
}

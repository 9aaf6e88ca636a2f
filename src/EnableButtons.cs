/*
 * Each time this object is enabled, every child Button becomes interactable, including buttons on
 * inactive children.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnableButtons : MonoBehaviour
{
    void OnEnable()
    {
        enableButtons();
    }

    private void enableButtons()
    {
        foreach (Button child in GetComponentsInChildren<Button>(true))
        {
            child.interactable = true;
        }
    }
}

using UnityEngine;

/// <summary>
/// One page of PageControl_Main.PageGroup or PageControl.PageGroup. The page controls hide the swap
/// behind their own fade, so a page simply shows or hides its object.
/// </summary>
public class PageClass : MonoBehaviour {

    [HideInInspector]
    public bool IsShow;

    public void FadeIn() {
        gameObject.SetActive(true);
        IsShow = true;
    }

    public void FadeOut() {
        IsShow = false;
        gameObject.SetActive(false);
    }
}

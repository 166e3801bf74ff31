using UnityEngine;

/// <summary>
/// PlayScene's pages: 0 is the clear panel (TimesUpPanel opens it), 1 the challenge panel with the
/// rank list (ClearPanel's Confirm opens it).
/// </summary>
public class PageControl : MonoBehaviour {

    [HideInInspector]
    public PageClass[] PageGroup;

    public void setShowPage(int page) {
        for (int a = 0; a < PageGroup.Length; a++) {
            if (a != page && PageGroup[a].IsShow) {
                PageGroup[a].FadeOut();
            }
        }
        PageGroup[page].FadeIn();
    }
}

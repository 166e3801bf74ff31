/*
 * Turns a horizontal swipe on the main panel into a page flip by comparing the pointer's
 * world-space x at press and at release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MainPanelSwitchControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    private MainPanelControl Main_Panel;  

    private Vector3 DownPos, UpPos;

    private void Awake() {
        Main_Panel = GetComponentInParent<MainPanelControl>();
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnPointerUp(PointerEventData eventData) {
        UpPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A leftward drag flips back only when the panel is off the main view; a rightward drag
        // flips away only when it is on it. Equal x does nothing.
        if(DownPos.x - UpPos.x > 0) {
            if (!Main_Panel.IsMain) {
                Main_Panel.SetArrowBtn();
            }
        }else if(DownPos.x - UpPos.x < 0) {
            if (Main_Panel.IsMain) {
                Main_Panel.SetArrowBtn();
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        DownPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}

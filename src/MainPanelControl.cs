/*
 * Drives the main menu panel: its buttons play sounds and ask PageCtrl for other pages. An arrow
 * press or a swipe slides Rect between the main view at the origin and a second view at x 5.625.
 * IsMain tells which view is showing and changes only when a slide finishes. The ad bird's
 * visibility is rechecked whenever the main view is reached, or when the panel is enabled while on
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class MainPanelControl : MonoBehaviour {
    [HideInInspector]
    public PageControl_Main PageCtrl;
    [HideInInspector]
    public RectTransform Rect;
    [HideInInspector]
    public Animator Main_anim;

    [HideInInspector]
    public GameObject[] NewObj;

    [HideInInspector]
    public bool IsMain = true;

    private float tempSpeed = 0f;

    private float Speed = 2f;

    private bool IsTurnLeft = false, IsTurnRight = false;

    void Awake () {
       
    }

	// Use this for initialization
	void Start () {
        Rect.position = Vector3.zero;
        IsMain = true;
    }
	
	// Update is called once per frame
	void Update () {
        PanelSwitch();
    }

    private void OnEnable() {
        SwitchNewObjActiveSelf();
        if (IsMain) {
            Manager_MainScene.Manager.CheckADsIsReady();

        }
    }

    private void SwitchNewObjActiveSelf() {
        for (int a = 0; a < NewObj.Length; a ++) {
            // Every new-memory marker follows PlayerInfo's HasNewMemory flag.
            NewObj[a].SetActive(PlayerInfo_Manager.PlayerInfo.HasNewMemory);
        }
    }

    public void setPlayBtn() {
        Main_anim.SetTrigger("Start");
        AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.StartBtn);
        Manager_MainScene.Manager.AD_Bird.SetActive(false);
        for (int a = 0; a < NewObj.Length; a++) {
            NewObj[a].SetActive(false);
        }
    }

    public void setOptionBtn() {
        AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.OptionBtn);
        PageCtrl.setShowPage(2);
    }

    public void setMemoryBtn() {
        AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.MemoryBtn);
        PageCtrl.setShowPage(3);
    }

    public void setRankBtn() {
        AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.RankBtn);
        PageCtrl.setShowPage(4);
    }

    public void setGoPlayScene() {
        PageCtrl.setShowPage(1);
    }

    public void SetArrowBtn() {    
        AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.Flip_Page);
        // From the main view, the panel slides to the second view and the ad bird is hidden. From
        // the second view, it slides back.
        if (IsMain) {
            IsTurnLeft = true;
            Manager_MainScene.Manager.AD_Bird.SetActive(false);
        } else IsTurnRight = true;
    }

    private void PanelSwitch() {
        if (IsTurnRight) {
            // The lerp factor grows by 2 per second. At 60 fps it passes 0.85 after about 26
            // frames, roughly 0.43 seconds, and the position is then snapped onto the target.
            Rect.position = Vector3.Lerp(Rect.position, Vector3.zero, tempSpeed += Speed * Time.deltaTime);
            if (tempSpeed > 0.85f) {
                IsMain = true;
                Rect.position = Vector3.zero;
                IsTurnRight = false;
                tempSpeed = 0f;
                Manager_MainScene.Manager.CheckADsIsReady();
            }
        }

        if (IsTurnLeft) {
            Rect.position = Vector3.Lerp(Rect.position, new Vector3(5.625f, 0f, 0f), tempSpeed += Speed * Time.deltaTime);
            if (tempSpeed > 0.85f) {
                IsMain = false;
                Rect.position = new Vector3(5.625f, 0f, 0f);
                IsTurnLeft = false;
                tempSpeed = 0f;
            }
        }
    }
}

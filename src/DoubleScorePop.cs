/*
 * Pops up a dialog offering a rewarded video to double the score. ShowDoubleScorePop fills the
 * title and text in the chosen language with the play manager's score and scales the panel up from
 * zero. Confirm hands over to the clear panel's rewarded ad, cancel starts its score count
 * directly, and both shrink and hide the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Double score pop.
/// </summary>
public class DoubleScorePop : MonoBehaviour {
  
  [HideInInspector] public static DoubleScorePop DoubleScore;
  [HideInInspector] public Transform Pop_Obj;
  [HideInInspector] public Text Title_t;
  [HideInInspector] public Text Content_t;
  [HideInInspector] public float tempSpeed;
  [HideInInspector] public bool IsPop;
  [HideInInspector] public float PopSpeed = 5f;
  private ClearPanel ClearCtrl;

  void Awake () {
    // Keeps the first instance as the static DoubleScore, then hides itself until
    // ShowDoubleScorePop is called.
    if (DoubleScore == null) {
      DoubleScore = this;
    }
    ClearCtrl = Manager_PlayScene.Manager.ClearCtrl;
    Pop_Obj.localScale = Vector3.zero;
    this.gameObject.SetActive(false);
  }

  void Start () {
  }

  void Update () {
    if (IsPop == true) {
      // t keeps growing while IsPop is set, so the scale eases to one and then stays there.
      tempSpeed += PopSpeed * Time.deltaTime;
      Pop_Obj.localScale = Vector3.Lerp(Pop_Obj.localScale, Vector3.one, tempSpeed);
    }
  }

  void OnEnable () {
  }

  public void ShowDoubleScorePop () {
    this.enabled = true;
    this.gameObject.SetActive(true);
    string Title = string.Empty;
    string Content = string.Empty;
    if (PlayerInfo_Manager.PlayerInfo.Language == "ch") {
      Title = "系統訊息";
      Content = "觀看影片可使分數增加一倍。\n你的分數 : " + Manager_PlayScene.Manager.Play_Manager.Score;
    } else {
      Title = "System Message";
      Content = "Watch the video to double the score.\nYour Score : " + Manager_PlayScene.Manager.Play_Manager.Score;
    }
    Title_t.text = Title;
    Content_t.text = Content;
    IsPop = true;
    tempSpeed = 0;
    Pop_Obj.localScale = Vector3.zero;
  }

  public void setConfirmBtn () {
    // To show video Ad...
    ClearCtrl.ShowRewardedAd();
    Pop_Obj.localScale = Vector3.zero;
    this.gameObject.SetActive(false);
  }

  public void setCancelBtn () {
    ClearCtrl.IsScoreJump = true;
    Pop_Obj.localScale = Vector3.zero;
    this.gameObject.SetActive(false);
  }
}

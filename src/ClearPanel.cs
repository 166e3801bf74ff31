/*
 * Runs the results screen as a chain of per-frame animations, each gated by a flag and timed by
 * the shared tempSpeed, which every stage resets to 0 when it finishes. OnEnable loads the score
 * and soul totals and either flies in the ad bird or starts the score count. The count then feeds
 * CountSoulAmount, the soul bar growth, the combo box and CheckIsGetNewMemory. Each unlocked
 * memory adds its index to tempNewMemoryID for ChangeNewMemory, and the confirm button either
 * plays the new-memory animation or returns to page 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// The Clear Panel's Control.
/// </summary>
public class ClearPanel : MonoBehaviour {

  public Animator New_Anim;
  public Image NewMemory_Img;
  public GameObject NewMemoryEF1;
  public GameObject NewMemoryEF2;
  public GameObject ComboBox;
  public Transform AD_Bird;
  public Button ConfirmBtn;
  public Image SoulBarImg;
  public Text Score_t;
  public Text Combo_t;
  public Text SoulAmount_t;
  private int Combo;
  private int Score;
  public bool IsGetNewMemory;
  public bool IsScoreJump;
  public bool IsSoulBarGrow;
  public bool IsNew;
  public bool IsFlying;
  public float UnlockSoul;
  public float MySoul;
  private float tempSoul;
  private float tempMax;
  private float ZoomSpeed = 3f;
  private float JumpSpeed = 2f;
  private float FlySpeed = 1f;
  private Vector3 StartPos = new Vector3(-5f, 3.5f, -2f);
  private Vector3 TargetPos = new Vector3(0f, 0.5f, -2f);
  private float tempSpeed;
  /// <summary>
  /// Indices of memories unlocked during this result screen, read by ChangeNewMemory; cleared on
  /// every OnEnable.
  /// </summary>
  public List<int> tempNewMemoryID = new List<int>();
  private PageControl PageCtrl;
  private PlayManager Play_Manager;
  private ChangeNewMemory ChangeCtrl;


  void Awake () {
  }

  void OnEnable () {
    if (PageCtrl == null || Play_Manager == null || ChangeCtrl == null) {
      PageCtrl = Manager_PlayScene.Manager.PageCtrl;
      Play_Manager = Manager_PlayScene.Manager.Play_Manager;
      ChangeCtrl = GetComponent<ChangeNewMemory>();
    }
    Combo = Play_Manager.HightestCombo;
    Combo_t.text = Combo.ToString();
    ComboBox.SetActive(false);
    Score = Play_Manager.Score;
    PlayerInfo_Manager.PlayerInfo.BestScore = Score;

    MySoul = PlayerInfo_Manager.PlayerInfo.MySoul;
    UnlockSoul = PlayerInfo_Manager.PlayerInfo.UnlockSoulAmount;
    PlayerInfo_Manager.PlayerInfo.TotalSoul += Score;
    SoulAmount_t.text = MySoul + "/" + UnlockSoul;
    SoulBarImg.fillAmount = MySoul / UnlockSoul;
    tempSpeed = 0;
    tempNewMemoryID.Clear();
    ConfirmBtn.gameObject.SetActive(false);

    // With a rewarded video ready the bird flies in and the score count waits for the player's
    // choice; otherwise the count starts at once.
    if (Advertisement.IsReady("rewardedVideo")) {
      AD_Bird.gameObject.SetActive(true);
      AD_Bird.position = StartPos;
      IsFlying = true;
    } else {
      IsScoreJump = true;
    }

    if (Facebook.Unity.FB.IsLoggedIn) {
      FacebookManager.Instance.setScore (Score);
    }
  }

  void Start () {
  }
  
  void Update () {
    if (IsScoreJump == true) {
      setScoreJumping();
    }

    if (IsNew == true) {
      setNewMemoryZoomUp ();
    }

    if (IsSoulBarGrow == true) {
      setSoulBarGrow (tempSoul, tempMax);
    }

    if (IsFlying == true) {
      setADsBirdFlyingIn(TargetPos);
    }
  }

  public void setADsBirdFlyingIn (Vector3 targetPos) {
    // Slerp from the current position with t rising at FlySpeed per second; t passes 0.9 after
    // about 0.9 s and the bird snaps to the target.
    tempSpeed += FlySpeed * Time.deltaTime;
    AD_Bird.position = Vector3.Slerp(AD_Bird.position, targetPos, tempSpeed);
    if (tempSpeed > 0.9f) {
      IsFlying = false;
      tempSpeed = 0;
      AD_Bird.position = targetPos;
    }
  }

  /// <summary>
  /// Sets the A ds bird.
  /// </summary>
  public void setADsBird () {
    DoubleScorePop.DoubleScore.ShowDoubleScorePop();
    AD_Bird.gameObject.SetActive(false);
  }

  public void ShowRewardedAd() {
    if (Advertisement.IsReady("rewardedVideo")) {
      var options = new ShowOptions {resultCallback = HandleShowResult};
      Advertisement.Show("rewardedVideo", options);
    } else {
      IsScoreJump = true;
    }
  }

  private void HandleShowResult (ShowResult result) {
    // Every result, including a skip or a failure, starts the score count so the chain goes on.
    switch (result) {
      case ShowResult.Finished:
        Debug.Log ("The ad was successfully shown.");
        Debug.Log("Double Score !  :" + Score + "*2");
        // Doubling happens before the score count starts, so the displayed count and the soul
        // gained both use the doubled score, capped at 999999.
        Score *= 2;
        if (Score >= 999999) {
            Score = 999999;
        }
        IsScoreJump = true;
        break;
      
      case ShowResult.Skipped:
        Debug.Log ("The ad was skipped before reaching the end.");
        IsScoreJump = true;
        break;
      
      case ShowResult.Failed:
        Debug.LogError ("The ad failed to be shown.");
        IsScoreJump = true;
        break;
    }
  }

  private void setNewMemoryZoomUp () {
    tempSpeed += ZoomSpeed * Time.deltaTime;
    NewMemory_Img.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, tempSpeed);
    if (tempSpeed > 0.9f) {
      IsNew = false;
      tempSpeed = 0;
      NewMemory_Img.transform.localScale = Vector3.one;
    }
  }

  private void CountSoulAmount () {
    tempSoul = MySoul;
    // Adds the final score to the soul total and records both ends of the bar animation, e.g. 80
    // soul plus a score of 50 grows the bar from 80 to 130.
    MySoul += Score;
    tempMax = MySoul;
    IsSoulBarGrow = true;
  }

  private void setScoreJumping () {
    tempSpeed += JumpSpeed * Time.deltaTime;
    int Num = (int)Mathf.Lerp(0f, Score, tempSpeed);
    Score_t.text = Num.ToString();
    // The count sound plays on every frame of the count, which lasts about 0.45 s at JumpSpeed 2.
    AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.CountScore);
    if (tempSpeed > 0.9f) {
      IsScoreJump = false;
      Score_t.text = Score.ToString();
      tempSpeed = 0;
      CountSoulAmount();
    }
  }

  private void setSoulBarGrow (float fromSoul, float toSoul) {
    tempSpeed += JumpSpeed * Time.deltaTime;
    float SoulBarAmount = Mathf.Lerp(fromSoul/UnlockSoul, toSoul/UnlockSoul, tempSpeed);
    SoulBarImg.fillAmount = SoulBarAmount;
    SoulAmount_t.text = (int)Mathf.Lerp(tempSoul, MySoul, tempSpeed) + "/" + UnlockSoul;
    if (tempSpeed > 0.9f) {
      IsSoulBarGrow = false;
      SoulBarImg.fillAmount = MySoul/UnlockSoul;
      SoulAmount_t.text = (int)MySoul + "/" + UnlockSoul;
      tempSpeed = 0;

      // MAKE SURE..Combo Box is Visible...
      if (ComboBox.activeSelf == false) {
        // The sound plays only when the box was hidden, so a repeated pass after an unlock does
        // not replay it.
        AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.ShowTotalCombo);
      }

      ComboBox.SetActive(true);
      CheckIsGetNewMemory();
    }
  }

  private void CheckIsGetNewMemory () {
    // Unlocks only while some memory is still unsaved. Continuing the example with a cost of 100,
    // 130 soul pays 100 and leaves 30, a memory is unlocked, the next cost is read, and the new
    // last index of Save_Dic is recorded.
    if (PlayerInfo_Manager.PlayerInfo.Save_Dic.Count < PlayerInfo_Manager.PlayerInfo.MemoryInfo_List.Count) {
      if (MySoul >= UnlockSoul) {
        MySoul -= UnlockSoul;
        PlayerInfo_Manager.PlayerInfo.getNewMemory();
        UnlockSoul = PlayerInfo_Manager.PlayerInfo.UnlockSoulAmount;
        IsGetNewMemory = true;
        int count = PlayerInfo_Manager.PlayerInfo.Save_Dic.Count-1;
        tempNewMemoryID.Add (count);
        NewMemory_Img.sprite = PlayerInfo_Manager.PlayerInfo.Memorys_sprite[tempNewMemoryID[0]];
        NewMemoryEF1.SetActive(true);
        NewMemoryEF2.SetActive(true);

        // After 0.5 s the bar regrows from 0 to the remainder; its end calls this method again, so
        // enough soul unlocks several memories in turn.
        StartCoroutine(DelayGrowCurrentSoul ());
      } else {
        // The rounded remainder is written back only when no further unlock happens.
        PlayerInfo_Manager.PlayerInfo.MySoul = Mathf.RoundToInt (MySoul);
        ConfirmBtn.gameObject.SetActive (true);
      }
    } else {

      SoulBarImg.fillAmount = MySoul/UnlockSoul;
      SoulAmount_t.text = (int)MySoul + "/" + UnlockSoul;
      PlayerInfo_Manager.PlayerInfo.MySoul = Mathf.RoundToInt (MySoul);
      ConfirmBtn.gameObject.SetActive(true);
    }
  }

  private IEnumerator DelayGrowCurrentSoul () {
    yield return new WaitForSeconds(0.5f);
    IsSoulBarGrow = true;
    tempSoul = 0;
    tempMax = MySoul;
    SwitchBarEF ();
  }

  private void SwitchBarEF () {
    // Keeps the glow effects on while the current soul still reaches the unlock cost.
    if (MySoul >= UnlockSoul) {
      NewMemoryEF1.SetActive(true);
      NewMemoryEF2.SetActive(true);
    } else {
      NewMemoryEF1.SetActive(false);
      NewMemoryEF2.SetActive(false);
    }
  }

  /// <summary>
  /// Sets the clear confirm button.
  /// </summary>
  public void setClearConfirmBtn () {
    // The first confirm after an unlock starts the zoom of the new memory and hides the button
    // until ChangeNewMemory shows it again after the last card; otherwise it leaves for page 1.
    if (IsGetNewMemory == true) {
      New_Anim.SetTrigger("NewMemory");
      IsNew = true;
      IsGetNewMemory = false;
      ComboBox.SetActive(false);
      ConfirmBtn.gameObject.SetActive(false);
    } else {
      PageCtrl.setShowPage(1);  // To show ChallengePanel...
    }
    IsSoulBarGrow = false;
    SoulBarImg.fillAmount = MySoul/UnlockSoul;
    SoulAmount_t.text = (int)MySoul + "/" + UnlockSoul;
    SwitchBarEF();
    AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.ConfirmBtn);
  }
}

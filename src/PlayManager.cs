/*
 * Runs one timed round of play. It counts a clock down from 60 s and calls pooled owls in turn.
 * Ball-button presses are scored with a combo multiplier. Group-2 balls feed a fever meter; a full
 * meter triggers a wolf fever. Fever pauses the clock, clears every active ball group and sends
 * blue birds once a second for 10 s. SaveBalls_List, the combo and the fever flags are shared by
 * these paths, and setGameOver ends the round when the clock runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayManager : MonoBehaviour {
    #region 外部參數
    [HideInInspector]
    public bool IsFever;

    [HideInInspector]
    public int Score;
    [HideInInspector]
    public int Combo;
    [HideInInspector]
    public int HightestCombo;

    [Range(0, 100)]
    private float FeverAmount;
    private float FeverTime;
    private bool IsTimesUp;
    private bool TimePause;

    [HideInInspector]
    public PropsBtn[] PropsBtn;
    [HideInInspector]
    public Animator[] ClickEF;
    [HideInInspector]
    public Animator Wolf;
    [HideInInspector]
    public Image FerverImg;
    [HideInInspector]
    public Image DaySprite;
    [HideInInspector]
    public Text Combo_t;
    [HideInInspector]
    public Text Score_t;
    [HideInInspector]
    public Text CountDown_t;
    [HideInInspector]
    public GameObject Combo_Obj;
    [HideInInspector]
    public GameObject TimesUpPanel;
    [HideInInspector]
    public GameObject PausePanel;
    [HideInInspector]
    public GameObject WolfEF;
    [HideInInspector]
    public Transform Birds_Group;
    [HideInInspector]
    public BlueBird Bird_prefab;
    [HideInInspector]
    public Owl Owl_prefab;
    [HideInInspector]
    public BallGroup1 Group1_prefab;
    [HideInInspector]
    public List<int> temp_ItemID;
    #endregion 外部參數
    #region 遊戲參數
    private int tempOwlNumber;
    private float countDown_time = 60;
    private int tempBirdNumber;
    [HideInInspector]
    public float BirdSpeed = 1.2f;
    private int ScoreAdd = 2;

    [HideInInspector]
    public List<Owl> Owls_List = new List<Owl>();
    [HideInInspector]
    public List<BlueBird> Birds_List = new List<BlueBird>();
    [HideInInspector]
    public List<BallGroup1> Group1_List = new List<BallGroup1>();
    [HideInInspector]
    public List<MemoryBall> SaveBalls_List = new List<MemoryBall>();
    #endregion 遊戲參數

    #region 屬性
    [HideInInspector]
    public float CountDown_Time {
        set { countDown_time = value; }
        // Reads cap the stored time at 60, so adding 8 at 55 s stores 63 but reads back, and
        // shows, as 60.
        get {
            if (countDown_time > 60) {
                countDown_time = 60;
            }
            return countDown_time;
        }
    }
    #endregion 屬性
    // Use this for initialization
    private void Start() {
        for (int i = 0; i < PropsBtn.Length; i++) {
            PropsBtn[i].gameObject.SetActive(false);
        }

        TimesUpPanel.SetActive(false);
        setPropsInfo();
        DaySprite.color = Color.white;
        // CallBirds indexes Owls_List, so the pools are built before it runs.
        InstantiateOwl();
        InstantiateBlueBird();
        BirdSpeed = 1.2f;
        CallBirds();
    }
    // Update is called once per frame
    private void Update() {
        TimesCountDown();
        if (IsFever) {
            FeverTime += Time.deltaTime;
            // Fever lasts 10 s of scaled time. Ending it resumes the clock, and IsFeverTime sees
            // IsFever false on its next tick and calls the owls back.
            if (FeverTime > 10) {
                IsFever = false;
                TimePause = false;
                FeverTime = 0;
            }
        }
    }

    private void setPropsInfo() {
        // temp_ItemID is the same list as the player's selection. Each entry is an item id that
        // keys Select_Dic for its count, and PropsBtn needs at least as many entries as there are
        // selected items.
        temp_ItemID = PlayerInfo_Manager.PlayerInfo.SelectItemID_List;
        for (int i = 0; i < PlayerInfo_Manager.PlayerInfo.SelectItemID_List.Count; i++) {
            PropsBtn[i].gameObject.SetActive(true);
            PropsBtn[i].setPropInfo(PlayerInfo_Manager.PlayerInfo.Select_Dic[temp_ItemID[i]], temp_ItemID[i]);
        }
    }

    public void setBallsButton(int index) {
        ClickEF[index].SetTrigger("Press");
        AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.BallBtn);
        int count = 0;
        // Walks backward so that removing an entry does not shift the ones still to be visited.
        for (int i = SaveBalls_List.Count - 1; i >= 0; i--) {
            if (SaveBalls_List[i].TypeNum == index) {
                // Kept aside: a full fever meter clears SaveBalls_List inside CountFeverPower.
                MemoryBall ball = SaveBalls_List[i];
                if (ball.Group == 2) {
                    CountFeverPower();
                }
                count++;
                StartCoroutine(ball.Explosion());
                SaveBalls_List.Remove(ball);
                // Score is counted before ComboGet, so the ball that raises the combo is scored at
                // the old multiplier.
                CountScore();
                ComboGet();
            }
        }
        // A press that popped nothing, with or without saved balls, is a miss.
        if (count == 0) ComboBreak();
        StartCoroutine(DelayDelExBall());
    }

    private void setGameOver() {
        TimesUpPanel.SetActive(true);
        BirdSpeed = 0;
        // Stops any fever-bird loop or pending purge of "ex" balls; setting BirdSpeed to 0 halts
        // the owls' sinking.
        StopAllCoroutines();
        PlayerInfo_Manager.PlayerInfo.BestScore = Score;
    }

    public void setMoonLight() {
        // Filling the meter to exactly 100 makes the CountFeverPower call below take its full
        // branch and start fever at once.
        FeverAmount = 100;
        FerverImg.fillAmount = FeverAmount / 100;
        CountFeverPower();
        FeverTime = 0;
    }

    public void setDemolition() {
        for (int i = 0; i < Owls_List.Count; i++) {
            if (Owls_List[i].gameObject.activeSelf) {
                // Appending ": del" makes each active owl fly away on its next Update. The
                // exploded count is scored together with the bonus.
                Owls_List[i].Group2_.name += ": del";
                int number = Owls_List[i].Group2_.ExplosionAllChild();
                CountScore(number);
            }
        }
        for (int i = 0; i < Group1_List.Count; i++) {
            if (Group1_List[i].gameObject.activeSelf) {
                int number = Group1_List[i].ExplosionAllChild();
                CountScore(number);
            }
        }
        StartCoroutine(DelayDelExBall());
    }

    /// <summary>
    /// Waits 0.5 s, then drops saved balls whose name contains "ex". Starting a fever stops this
    /// coroutine before it runs.
    /// </summary>
    private IEnumerator DelayDelExBall() {
        yield return new WaitForSeconds(0.5f);
        for (int i = SaveBalls_List.Count - 1; i >= 0; i--) {
            if (SaveBalls_List[i].name.Contains("ex")) {
                SaveBalls_List.Remove(SaveBalls_List[i]);
            }
        }
    }

    private void TimesCountDown() {
        // TimePause holds the clock during fever, and IsTimesUp makes game over fire only once.
        if (!TimePause) {
            if (!IsTimesUp) {
                if (CountDown_Time > 0) {
                    CountDown_Time -= Time.deltaTime;
                    CountDown_t.text = CountDown_Time.ToString("f0") + " s";
                } else {
                    IsTimesUp = true;
                    setGameOver();
                }
            }
        }
        // The alpha follows the remaining time, so 30 s left gives 0.5.
        DaySprite.color = new Vector4(1, 1, 1, CountDown_Time / 60);
    }

    private void ComboGet() {
        Combo += 1;
        Combo_t.text = Combo.ToString();
        // From the second hit on, switching the combo object off and on restarts what it plays
        // when enabled.
        if (Combo > 1) {
            Combo_Obj.SetActive(false);
            Combo_Obj.SetActive(true);
        }
        if (Combo > HightestCombo) {
            HightestCombo = Combo;
        }
    }

    public void ComboBreak() {
        // Under Fury, misses and owls sinking past the bottom leave the combo intact.
        if (!SkillManager.Skill_Manager.IsFury) {
            Combo = 0;
            Combo_Obj.SetActive(false);
        }
    }

    private void CountScore() {
        // Combo 5 gives 1.5, so 2 × 1.5 = 3 points, or 6 under Happiness. The int cast truncates,
        // so combo 2 gives 2.4 → 2. The multiplier stops growing at 11, reached at combo 100.
        float ComboMul = 1 + Combo * 0.1f;
        ComboMul = Mathf.Clamp(ComboMul, 1, 11);
        if (SkillManager.Skill_Manager.IsHappiness) {
            Score += (int)(ScoreAdd * ComboMul) * 2;
        } else {
            Score += (int)(ScoreAdd * ComboMul);
        }
        if (Score >= 999999) {
            Score = 999999;
        }
        Score_t.text = Score.ToString();
    }

    /// <summary>
    /// Scores a mass explosion. Each ball adds ScoreAdd at the current multiplier and raises the
    /// combo; then a bonus of 100 × the multiplier is added. For 3 balls from combo 0: 2 + 2 + 2,
    /// the combo becomes 3, the bonus is 130, and the total is 136. This overload applies no
    /// Happiness doubling.
    /// </summary>
    private void CountScore(int number) {
        for (int i = 0; i < number; i++) {
            float ComboMul = 1 + Combo * 0.1f;
            ComboMul = Mathf.Clamp(ComboMul, 1, 11);
            Score += (int)(ScoreAdd * ComboMul);
            Score_t.text = Score.ToString();
            ComboGet();
        }
        float temp_ComboMul = 1 + Combo * 0.1f;
        temp_ComboMul = Mathf.Clamp(temp_ComboMul, 1, 11);
        Score += (int)(100 * temp_ComboMul);
        Score_t.text = Score.ToString();
    }

    private void CountFeverPower() {
        // Each call adds 1 + 0.1 × combo, held between 1 and 2.5, so combo 10 adds 2. The call
        // that reaches 100 only fills the bar; the next call starts fever.
        if (FeverAmount < 100) {
            float ComboMul = 1 + Combo * 0.1f;
            ComboMul = Mathf.Clamp(ComboMul, 1, 2.5f);
            FeverAmount += ComboMul;
            FerverImg.fillAmount = FeverAmount / 100;
        } else {
            // Stops a fever-bird loop still running, before the wolf's own coroutines start, so only
            // one loop remains.
            StopAllCoroutines();
            WolfEF.SetActive(false);
            WolfEF.SetActive(true);
            AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.Skill_Wolf);
            Wolf.SetTrigger("Wolf");
            // Pauses the clock until Update ends the fever.
            TimePause = true;
            StartCoroutine(DelayExplosion());
            FeverAmount = 0;
            FerverImg.fillAmount = FeverAmount;
            setDemolition();
            IsFever = true;
            // Starts the one-second blue-bird loop; CallBirds calls no owl while IsFever is set.
            StartCoroutine(IsFeverTime());
        }
    }

    private IEnumerator DelayExplosion() {
        yield return new WaitForSeconds(1.5f);
        WolfEF.SetActive(false);
    }

    private void InstantiateOwl() {
        // Three owls are pooled under Birds_Group and stay hidden until Call.
        for (int i = 0; i < 3; i++) {
            var Bird_Obj = Instantiate(Owl_prefab);
            Bird_Obj.transform.SetParent(Birds_Group);
            Bird_Obj.transform.localScale = Vector3.one;
            Owls_List.Add(Bird_Obj);
            Owls_List[i].gameObject.SetActive(false);
        }
    }

    private void InstantiateBlueBird() {
        // Fifteen blue birds are pooled, each paired by index with a ball group; IsFeverTime
        // relies on that pairing.
        for (int i = 0; i < 15; i++) {
            var Bird_Obj = Instantiate(Bird_prefab);
            Bird_Obj.transform.SetParent(Birds_Group);
            Bird_Obj.transform.localScale = Vector3.one;
            Birds_List.Add(Bird_Obj);
            var Group = Instantiate(Group1_prefab);
            Group.transform.SetParent(Birds_Group);
            Group.transform.localScale = Vector3.one;
            Group1_List.Add(Group);

            Birds_List[i].gameObject.SetActive(false);
            Group1_List[i].gameObject.SetActive(false);
        }
    }

    public void CallBirds() {
        if (!IsTimesUp) {
            if (!IsFever) {
                // Owls are called round robin. The index advances only when the owl at it was
                // idle, so a busy owl means none is called this time.
                if (!Owls_List[tempOwlNumber].gameObject.activeSelf) {
                    Owls_List[tempOwlNumber].Call();
                    tempOwlNumber += 1;
                }
                if (tempOwlNumber >= Owls_List.Count) {
                    tempOwlNumber = 0;
                }
            }
        }
        // Also purges "ex" balls, as DelayDelExBall does.
        for (int i = SaveBalls_List.Count - 1; i >= 0; i--) {
            if (SaveBalls_List[i].name.Contains("ex")) {
                SaveBalls_List.Remove(SaveBalls_List[i]);
            }
        }
    }

    /// <summary>
    /// Each tick calls the next idle blue bird, attaches its ball group, waits 1 s and starts a
    /// fresh copy of itself. Once fever is off, it calls CallBirds to bring the owls back.
    /// </summary>
    private IEnumerator IsFeverTime() {
        if (IsFever) {
            if (!Birds_List[tempBirdNumber].gameObject.activeSelf) {
                Birds_List[tempBirdNumber].Call();
                Group1_List[tempBirdNumber].setChildToBird(Birds_List[tempBirdNumber].Bird_trans);
                tempBirdNumber += 1;
            }
            if (tempBirdNumber >= Birds_List.Count) {
                tempBirdNumber = 0;
            }
            yield return new WaitForSeconds(1);
            StartCoroutine(IsFeverTime());
        } else {
            CallBirds();
            yield break;
        }
    }

    public void setPauseBtn() {
        PausePanel.SetActive(true);
        AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.PauseBtn);
    }

    public void setPauseHomeBtn() {
        // LoadScene completes later, so the cleanup below still runs. Resetting the time scale
        // undoes the freeze set by PausePanel.
        SceneManager.LoadScene("MainScene");
        if (PlayerPrefs.HasKey("tempSelectData")) {
            PlayerPrefs.DeleteKey("tempSelectData");
        }
        if (Time.timeScale == 0) {
            Time.timeScale = 1;
        }
    }

    public void setPauseRetryBtn() {
        SceneManager.LoadScene("PlayScene");
        if (Time.timeScale == 0) {
            Time.timeScale = 1;
        }
    }

    public void setPauseResumeBtn() {
        // Resuming only undoes PausePanel's freeze, since the panel has already hidden itself.
        if (Time.timeScale == 0) {
            Time.timeScale = 1;
        }
    }
}

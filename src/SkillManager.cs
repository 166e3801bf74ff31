/*
 * Holds the item effects as one static instance. setPropsBtn starts an effect by id: it plays its
 * sounds, sets a flag and a timer, and restarts its visual object. Update counts each active timer
 * down and clears the flag and the visuals when it ends. PlayManager reads IsFury when breaking
 * the combo and IsHappiness when scoring. Sorrow halves BirdSpeed and restores it when it ends.
 * Sun, Moon and Demolition act at once on the clock, the fever meter and the groups.
 */
using UnityEngine;

public class SkillManager : MonoBehaviour {
    [HideInInspector]
    public static SkillManager Skill_Manager = null;
    /*
     * 0 -  火
     * 1 -  金
     * 2 -  土
     * 3 -  日
     * 4 -  月
     * 5 -  全消
     */
    #region 外部參數
    [HideInInspector]
    public bool IsFury;
    [HideInInspector]
    public bool IsHappiness;
    [HideInInspector]
    public bool IsSorrow;
    [HideInInspector]
    public bool IsSun;
    [HideInInspector]
    public bool IsMoon;
    [HideInInspector]
    public bool IsDemolition;

    [HideInInspector]
    public GameObject FuryEF;
    [HideInInspector]
    public GameObject HappinessEF;
    [HideInInspector]
    public GameObject SorrowEF;
    [HideInInspector]
    public GameObject SunEF;
    [HideInInspector]
    public GameObject MoonEF;
    [HideInInspector]
    public GameObject DemolitionEF;
    [HideInInspector]
    public GameObject TimePlusEF;
    #endregion 外部參數

    private float FuryTimer;
    private float HappinessTimer;
    private float SorrowTimer;
    private float SunTimer;
    private float MoonTimer;
    private float DemolitionTimer;
    private void Awake() {
        // Only the first instance becomes Skill_Manager; a later one leaves the reference alone.
        if (Skill_Manager == null) {
            Skill_Manager = this;
        }
    }

    // Use this for initialization
    private void Start() {
    }

    // Update is called once per frame
    private void Update() {
        setSkillCoolDown();
    }

    private void setSkillCoolDown() {
        // Fury and Happiness only clear their flags here, since their effect lies in PlayManager's
        // checks.
        if (IsFury) {
            FuryTimer -= Time.deltaTime;
            if (FuryTimer <= 0) {
                IsFury = false;
            }
        }
        if (IsHappiness) {
            HappinessTimer -= Time.deltaTime;
            if (HappinessTimer <= 0) {
                IsHappiness = false;
            }
        }

        if (IsSorrow) {
            SorrowTimer -= Time.deltaTime;
            if (SorrowTimer <= 0) {
                IsSorrow = false;
                // Doubling restores the speed halved when Sorrow began: 1.2 → 0.6 → 1.2. After
                // game over has set it to 0, it stays 0.
                Manager_PlayScene.Manager.Play_Manager.BirdSpeed *= 2;
            }
        }

        if (IsSun) {
            SunTimer -= Time.deltaTime;
            if (SunTimer <= 0) {
                // Sun, Moon and Demolition act at once; their 2 s timers only set how long the
                // visuals show.
                IsSun = false;
                SunEF.SetActive(false);
                TimePlusEF.SetActive(false);
            }
        }
        if (IsMoon) {
            MoonTimer -= Time.deltaTime;
            if (MoonTimer <= 0) {
                IsMoon = false;
                MoonEF.SetActive(false);
            }
        }
        if (IsDemolition) {
            DemolitionTimer -= Time.deltaTime;
            if (DemolitionTimer <= 0) {
                IsDemolition = false;
                DemolitionEF.SetActive(false);
            }
        }
    }

    public void setPropsBtn(int itemID) {
        AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.UseItem);
        // Each use plays the shared use sound first, and an id outside 0 to 5 plays only that
        // sound.
        switch (itemID) {
            case 0:
                AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.Skill_Fury);
                IsFury = true;
                // Using Fury again restarts the 10 s rather than adding to them.
                FuryTimer = 10;
                // Switching the effect off and on replays it, even while an earlier use is still
                // showing.
                FuryEF.SetActive(false);
                FuryEF.SetActive(true);
                break;

            case 1:
                AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.Skill_Happiness);
                IsHappiness = true;
                HappinessTimer = 10;
                HappinessEF.SetActive(false);
                HappinessEF.SetActive(true);
                break;

            case 2:
                AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.Skill_Sorrow);
                // Reusing Sorrow before it ends only restarts its timer, as the speed is restored once.
                if (!IsSorrow) Manager_PlayScene.Manager.Play_Manager.BirdSpeed *= 0.5f;
                IsSorrow = true;
                SorrowTimer = 5;
                SorrowEF.SetActive(false);
                SorrowEF.SetActive(true);
                break;

            case 3:
                AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.Skill_Sun);
                IsSun = true;
                // The sum is stored but reads are capped at 60, so at 58 s this gives 60, not 66.
                Manager_PlayScene.Manager.Play_Manager.CountDown_Time += 8;
                AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.TimePlus);
                TimePlusEF.SetActive(false);
                TimePlusEF.SetActive(true);
                SunEF.SetActive(false);
                SunEF.SetActive(true);
                SunTimer = 2;
                break;

            case 4:
                AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.Skill_Moon);
                IsMoon = true;
                // setMoonLight fills the fever meter to 100, starting the wolf fever at once.
                Manager_PlayScene.Manager.Play_Manager.setMoonLight();
                MoonEF.SetActive(false);
                MoonEF.SetActive(true);
                MoonTimer = 2;
                break;

            case 5:
                AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.Skill_Demolition);
                IsDemolition = true;
                // Explodes and scores every active ball group without using the fever meter.
                Manager_PlayScene.Manager.Play_Manager.setDemolition();
                DemolitionEF.SetActive(false);
                DemolitionEF.SetActive(true);
                DemolitionTimer = 2;
                break;
        }
    }
}

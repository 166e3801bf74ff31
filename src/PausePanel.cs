/*
 * Pause overlay that scales up from zero when enabled and then freezes game time. Its buttons hide
 * it and pass the choice to PlayManager, which restores the time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PausePanel : MonoBehaviour {
    #region 外部參數
    public bool IsShow;
    public float ShowSpeed = 5;
    #endregion 外部參數

    private float tempSpeed;
    private PlayManager Play_Manager;

    private void OnEnable() {
        if (Play_Manager == null) {
            Play_Manager = Manager_PlayScene.Manager.Play_Manager;
        }
        tempSpeed = 0;
        IsShow = true;
        transform.localScale = Vector3.zero;
    }

    private void Start() {
    }

    private void Update() {
        if (IsShow) {
            // The lerp factor climbs by ShowSpeed per second, so at 5 it passes 0.9 after about
            // 0.18 s, where the scale snaps to one.
            transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, tempSpeed += ShowSpeed * Time.deltaTime);
            if (tempSpeed > 0.9f) {
                transform.localScale = Vector3.one;
                Time.timeScale = 0;
                tempSpeed = 0;
                IsShow = false;
            }
        }
    }


    public void setHomeBtn() {
        gameObject.SetActive(false);
        Play_Manager.setPauseHomeBtn();
    }

    public void setRetryBtn() {
        gameObject.SetActive(false);
        Play_Manager.setPauseRetryBtn();
    }

    public void setResumeBtn() {
        gameObject.SetActive(false);
        Play_Manager.setPauseResumeBtn();
    }
}

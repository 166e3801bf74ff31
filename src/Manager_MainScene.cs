/*
 * Scene-wide hub: a static Manager reference exposes the main scene's panel controllers and shared
 * objects, and wraps the rewarded video ad. A finished ad grants a random item. When page 1 is
 * showing, the item panel is then refreshed so its counts include the gift.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.Advertisements;

public class Manager_MainScene : MonoBehaviour {

    [HideInInspector]
    public static Manager_MainScene Manager;

    [HideInInspector]
    public PageControl_Main PageCtrl;
    [HideInInspector]
    public ItemControl ItemCtrl;
    [HideInInspector]
    public MainPanelControl MainCtrl;
    [HideInInspector]
    public OptionControl OptionControl;
    [HideInInspector]
    public MemoryControl MemoryCtrl;
    [HideInInspector]
    public RankPanel RankCtrl;
    [HideInInspector]
    public GetGiftControl GetGiftCtrl;

    [HideInInspector]
    public GameObject Loading, AD_Bird;

    void Awake () {
        // Only the first instance is kept as Manager; later instances leave it unchanged.
        if (Manager == null) Manager = this;
	}

    // Use this for initialization
    void Start () {
        PageCtrl.setShowPage(0);
        PlayerInfo_Manager.PlayerInfo.CheckSelectData();
    }

    public void CheckADsIsReady() {
        // AD_Bird is shown only while the "rewardedVideo" placement is ready.
        if (Advertisement.IsReady("rewardedVideo")) {
            AD_Bird.SetActive(true);
        }else {
            AD_Bird.SetActive(false);
        }
    }

    public void ShowRewardedAd() {
        // When no ad is ready, nothing is shown and no result callback is registered.
        if (Advertisement.IsReady("rewardedVideo")) {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                PlayerInfo_Manager.PlayerInfo.GetRandomItem();
                CheckADsIsReady();
                if (PageCtrl.PageNumber == 1) {
                    ItemCtrl.setItemsInfo();
                }
                break;
            // Skipped and failed ads only log a message and grant nothing.
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}

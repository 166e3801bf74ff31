/*
 * Shows a "time's up" banner, returns any pending item selection to the saved item counts, then
 * hands control back to the page controller. On enable it shrinks the banner to zero and, if the
 * PlayerPrefs flag is set, adds each selected item's count back into the saved totals and clears
 * the selection. Each frame the banner grows toward full scale; once it is full, a 3-second
 * countdown starts. The countdown ending, or a click after the zoom, hides the panel and shows
 * page 0.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TimesUpPanel : MonoBehaviour, IPointerClickHandler
{
    [HideInInspector]
    public GameObject TimesUp_t;
    //縮放速度
    private ObscuredFloat Speed = 1f;
    //計時器
    private ObscuredFloat tempSpeed;
    private ObscuredFloat tempTimer;
    private ObscuredBool IsZoom = false;

    private ObscuredBool IsOK = false;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        setZoomUp();
    }

    void OnEnable()
    {
        TimesUp_t.transform.localScale = Vector3.zero;
        IsZoom = true;
        tempSpeed = 0f;
        tempTimer = 0f;
        if(PlayerPrefs.HasKey("tempSelectData")){
            if(PlayerInfo_Manager.PlayerInfo.SelectItemID_List.Count > 0){
                int[] numberArr = PlayerInfo_Manager.PlayerInfo.GetItemsNumberArr();
                for (int i = 0; i < PlayerInfo_Manager.PlayerInfo.SelectItemID_List.Count; i++)
                {
                    // Item IDs are used directly as indices into the counts array.
                    numberArr[PlayerInfo_Manager.PlayerInfo.SelectItemID_List[i]] += PlayerInfo_Manager.PlayerInfo.Select_Dic[PlayerInfo_Manager.PlayerInfo.SelectItemID_List[i]];
                }
                PlayerInfo_Manager.PlayerInfo.SaveItemNumber(numberArr);
                PlayerInfo_Manager.PlayerInfo.Select_Dic.Clear();
                PlayerInfo_Manager.PlayerInfo.SelectItemID_List.Clear();
            }
            PlayerPrefs.DeleteKey("tempSelectData");
        }
    }

    private void OpenClearPanel()
    {
        tempSpeed = 0f;
        tempTimer = 0f;
        IsZoom = false;
        // OnEnable does not reset IsOK, so clearing it here stops the next showing from counting
        // down before its zoom finishes.
        IsOK = false;
        this.gameObject.SetActive(false);
        Manager_PlayScene.Manager.PageCtrl.setShowPage(0);
    }

    private void setZoomUp()
    {
        if (IsZoom)
        {
            // The lerp factor grows by Speed times deltaTime and is applied to the current scale,
            // so growth eases out; with Speed 1 it passes 0.9 after about 0.9 seconds.
            TimesUp_t.transform.localScale = Vector3.Lerp(TimesUp_t.transform.localScale, Vector3.one, tempSpeed += Speed * Time.deltaTime);
            if (tempSpeed > 0.9f)
            {
                TimesUp_t.transform.localScale = Vector3.one;
                IsZoom = false;
                IsOK = true;
            }
        }
        if (IsOK)
        {
            tempTimer += Time.deltaTime;
            if (tempTimer > 3)
            {
                OpenClearPanel();
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks during the zoom are ignored.
        if (IsOK)
        {
            OpenClearPanel();
        }
    }
}

/*
 * Runs the item selection screen: each ItemField shows how many of an item the player owns.
 * Tapping a field moves a stack of that item into one of up to two selection slots, or returns a
 * stack already picked. Selections are written to PlayerInfo's Select_Dic and SelectItemID_List
 * and saved on every tap. ItemsNumber holds the counts left over and is saved on confirm. Each tap
 * also pops up a dialog with the item's text, which Update scales in.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemControl : MonoBehaviour {
    [HideInInspector]
    public Sprite[] Number_sprite, Items_sprite;
    [HideInInspector]
    public ItemField[] ItemsGroup;
    [HideInInspector]
    public SelectItemAnim[] SelectGroup;
    [HideInInspector]
    public GameObject AboutSkillPanel;
    
    [HideInInspector]
    public GameObject DialogBox;
    [HideInInspector]
    public Text Dialog_t;

    [HideInInspector]
    public int[] ItemsNumber = new int[6];

    private float Speed = 3f;

    private int temppos;
    /// <summary>
    /// Slot index for the next pick. Any stored value of 2 or more reads back as 0, so after two
    /// picks the next one goes into slot 0 again.
    /// </summary>
    private int tempPos {
        get {
            if (temppos >= 2) return 0;
            else return temppos;
        }
        set {
            temppos = value;
        }
    }

    private bool IsShowDialog = false;
    private float tempSpeed = 0f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (IsShowDialog) {
            tempSpeed += Speed * Time.deltaTime;
            // Scales from zero with a factor that grows by 3 per second. The dialog reaches full
            // size after about 0.3 seconds, when the factor passes 0.9.
            DialogBox.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, tempSpeed);
            if (tempSpeed > 0.9f) {
                DialogBox.transform.localScale = Vector3.one;
                tempSpeed = 0f;
                IsShowDialog = false;
            }
        }
    }

    private void OnEnable() {
        IsShowDialog = false;
        DialogBox.transform.localScale = Vector3.zero;
        DialogBox.SetActive(false);
        setItemsInfo();
        Manager_MainScene.Manager.CheckADsIsReady();
    }

    public void OpenAboutSkillPanel() {
        AboutSkillPanel.SetActive(true);
        AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.Normal);
    }

    public void setConfirmBtn() {
        Manager_MainScene.Manager.PageCtrl.setFadeOut();
        Manager_MainScene.Manager.AD_Bird.SetActive(false);
        // ItemsNumber already has the selected stacks taken off, so the saved counts are what
        // remains after the picks.
        PlayerInfo_Manager.PlayerInfo.SaveItemNumber(ItemsNumber);
        AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.ConfirmBtn);
    }

    private void ClearSelectItem() {
        PlayerInfo_Manager.PlayerInfo.Select_Dic.Clear();
        PlayerInfo_Manager.PlayerInfo.SelectItemID_List.Clear();
        for (int a = 0; a < SelectGroup.Length; a++) {
            SelectGroup[a].ResetSelectItemInfo();
        }
    }

    public void setItemsInfo() {
        ClearSelectItem();
        ItemsNumber = PlayerInfo_Manager.PlayerInfo.GetItemsNumberArr();      
        for (int a = 0; a < ItemsGroup.Length; a++) {
            ItemsGroup[a].setItemNumber(ItemsNumber[a], a);
            // Copying a into temp gives each listener its own index; in a for loop the variable is
            // shared, so capturing a directly would hand every button the final value.
            // RemoveAllListeners stops listeners from piling up on each refresh.
            int temp = a;
            ItemsGroup[a].ItemBtn.onClick.RemoveAllListeners();
            ItemsGroup[a].ItemBtn.onClick.AddListener(() => setItemsBtn(temp));
        }  
    }

    public void setItemsBtn(int index) {
        AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.ChooseItem);
        for (int a = 0; a < SelectGroup.Length; a++) {
            // A tapped item that is already selected is cancelled from the slot whose ItemID
            // matches. An unselected item is picked only while fewer than two are held. The loop
            // breaks after one action, so a tap changes at most one slot.
            if (PlayerInfo_Manager.PlayerInfo.Select_Dic.ContainsKey(index)) {
                if (SelectGroup[a].ItemID == index) {
                    tempPos = a;
                    CancelSelect(index);
                    break;
                }
            } else {
                if (PlayerInfo_Manager.PlayerInfo.Select_Dic.Count < 2) {
                    SelectItem(index);
                    break;
                }
            }
        }
        if (!DialogBox.activeSelf) {
            DialogBox.SetActive(true);
            IsShowDialog = true;
        }
        setDialogText(index);
        PlayerInfo_Manager.PlayerInfo.SaveSelectItems();
    }

    private void SelectItem(int index) {
        // Each pick takes at most 20. With 27 owned, the slot gets 20 and 7 stay; with 8 owned,
        // all 8 go and 0 stay. With none owned, nothing is recorded and tempPos does not advance.
        if (ItemsNumber[index] >= 20) {
            ItemsNumber[index] -= 20;           
            SelectGroup[tempPos].SelectItem(index);
        }else if (ItemsNumber[index] > 0) {
            SelectGroup[tempPos].SelectItem(ItemsNumber[index], index);
            ItemsNumber[index] = 0;
        } else {
            return;
        }
        ItemsGroup[index].setItemNumber(ItemsNumber[index]);
        ItemsGroup[index].setItemBtn();       
        PlayerInfo_Manager.PlayerInfo.Select_Dic.Add(index, SelectGroup[tempPos].ItemNumber);
        PlayerInfo_Manager.PlayerInfo.SelectItemID_List.Add(index);
        tempPos++;
    }

    private void CancelSelect(int index) {
        PlayerInfo_Manager.PlayerInfo.Select_Dic.Remove(index);
        PlayerInfo_Manager.PlayerInfo.SelectItemID_List.Remove(index);
        // The slot's count is added back before the slot is cleared, so cancelling restores the
        // stock the pick took.
        ItemsNumber[index] += SelectGroup[tempPos].ItemNumber;
        ItemsGroup[index].setItemNumber(ItemsNumber[index]);
        ItemsGroup[index].setItemBtn();
        SelectGroup[tempPos].CancelSelectItem();
    }

    private void setDialogText(int index) {
        if (PlayerInfo_Manager.PlayerInfo.Language.ToString().Equals("ch"))
            Dialog_t.text = PlayerInfo_Manager.PlayerInfo.ItemInfo_List[index].Dialog_ch;
        else
            Dialog_t.text = PlayerInfo_Manager.PlayerInfo.ItemInfo_List[index].Dialog_en;
    }
}

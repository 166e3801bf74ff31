/*
 * Shows one selected item with its remaining count drawn as digit sprites. A press spends one of
 * the item and tells SkillManager to apply it. It then starts a 1 s cooldown, during which the
 * button is disabled and a fill image drains. The count lives in the player's Select_Dic under the
 * item id, which setPropInfo assigns.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class PropsBtn : MonoBehaviour {
    #region 外部參數
    [HideInInspector]
    public int ID;
    [HideInInspector]
    public Text StatusSecond_t;
    [HideInInspector]
    public Button ItemBtn;
    [HideInInspector]
    public Image CoolDowmImg;

    [HideInInspector]
    public Image[] Number_Img;
    [HideInInspector]
    public Sprite[] Items_sprite;
    [HideInInspector]
    public Sprite[] Number_sprite;
    #endregion 外部參數

    private bool IsCD;

    private float CoolDownTime = 1;
    private float tempCD = 1;

    // Use this for initialization
    private void Start() {
    }

    // Update is called once per frame
    private void Update() {
        setCoolDown();
    }

    private void setCoolDown() {
        // The fill drains from 1 to 0 over CoolDownTime seconds, here 1, and the button stays
        // non-interactive until it reaches zero.
        if (IsCD) {
            ItemBtn.interactable = false;
            tempCD -= Time.deltaTime;
            CoolDowmImg.fillAmount = tempCD;
            if (tempCD <= 0) {
                IsCD = false;
                tempCD = CoolDownTime;
                CoolDowmImg.fillAmount = 0;
                ItemBtn.interactable = true;
            }
        }
    }

    private void setStatusText() {
        switch (ID) {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
        }
    }

    public void setItemNumber() {
        // An item with no count left does nothing: no cooldown, no effect and no save.
        if (PlayerInfo_Manager.PlayerInfo.Select_Dic[ID] == 0) {
            return;
        }
        IsCD = true;
        tempCD = CoolDownTime;
        SkillManager.Skill_Manager.setPropsBtn(ID);
        // The count is lowered after the effect is applied; then the new count is shown and the
        // selection saved.
        PlayerInfo_Manager.PlayerInfo.Select_Dic[ID] -= 1;
        setNumberImg(PlayerInfo_Manager.PlayerInfo.Select_Dic[ID].ToString());
        PlayerInfo_Manager.PlayerInfo.SaveSelectItems();
    }

    public void setPropInfo(int number, int SpriteNumber) {
        // SpriteNumber serves both as the item id and as the index into Items_sprite.
        ID = SpriteNumber;
        ItemBtn.image.sprite = Items_sprite[SpriteNumber];
        setNumberImg(number.ToString());
    }

    /// <summary>
    /// Shows up to two digits as sprites; subtracting '0' turns a digit character into 0..9. Counts
    /// above 99 show only the first two digits.
    /// </summary>
    private void setNumberImg(string NumberString) {
        if (NumberString.Length > 1) {
            Number_Img[0].gameObject.SetActive(true);
            Number_Img[1].gameObject.SetActive(true);
            Number_Img[0].sprite = Number_sprite[NumberString[0] - '0'];
            Number_Img[1].sprite = Number_sprite[NumberString[1] - '0'];
        } else {
            Number_Img[0].gameObject.SetActive(false);
            Number_Img[1].sprite = Number_sprite[NumberString[0] - '0'];
        }
    }
}

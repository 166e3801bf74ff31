/*
 * Displays one item's button, picture, owned count and selected marker. The count is drawn as up
 * to two digit sprites from ItemControl's Number_sprite, and NoneObj is shown when the count is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemField : MonoBehaviour {

    [HideInInspector]
    public Button ItemBtn;
    [HideInInspector]
    public Image Item_Img;
    [HideInInspector]
    public Image[] Number_Img;
    [HideInInspector]
    public GameObject Select_Obj;

    [HideInInspector]
    public GameObject NoneObj;

    public bool IsSelect = false;

    public ItemControl ItemCtrl;


    // Use this for initialization
    void Start () {
        ItemCtrl = GetComponentInParent<ItemControl>();
        Select_Obj.SetActive(false);
        // Start runs after ItemControl's first refresh, so the marker keeps that refresh's count.
        NoneObj.SetActive(ItemCtrl.ItemsNumber[System.Array.IndexOf(ItemCtrl.ItemsGroup, this)] == 0);
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void ResetItemSprite() {
        IsSelect = false;
        Select_Obj.SetActive(false);
    }

    public void setItemBtn() {
      
        // Flips the selected marker. ItemControl calls it once on a pick and once on a cancel,
        // which keeps the marker in step with the selection.
        IsSelect = !IsSelect;
        Select_Obj.SetActive(IsSelect);
    }

    public void setItemNumber(int number) {
        if (number == 0) NoneObj.SetActive(true);
        else NoneObj.SetActive(false);

        // Digit sprites are indexed by subtracting '0'. For 15, the images show sprites 1 and 5;
        // for 7, the left image is hidden and the right one shows sprite 7. Only the first two
        // characters are read.
        string temp = number.ToString();
        if (temp.Length > 1) {
            Number_Img[0].gameObject.SetActive(true);
            Number_Img[1].gameObject.SetActive(true);
            Number_Img[0].sprite = ItemCtrl.Number_sprite[temp[0] - '0'];
            Number_Img[1].sprite = ItemCtrl.Number_sprite[temp[1] - '0'];
        } else {
            Number_Img[0].gameObject.SetActive(false);
            Number_Img[1].gameObject.SetActive(true);
            Number_Img[1].sprite = ItemCtrl.Number_sprite[temp[0] - '0'];
        }
    }

    public void setItemNumber(int number, int SpriteNumber) {
        // Refresh path used by ItemControl.setItemsInfo. It clears the selected marker and sets
        // the item picture before drawing the count.
        ResetItemSprite();
        if (number == 0) NoneObj.SetActive(true);
        else NoneObj.SetActive(false);
        Item_Img.sprite = ItemCtrl.Items_sprite[SpriteNumber];
        string temp = number.ToString();
        if (temp.Length > 1) {
            Number_Img[0].gameObject.SetActive(true);
            Number_Img[1].gameObject.SetActive(true);
            Number_Img[0].sprite = ItemCtrl.Number_sprite[temp[0] - '0'];
            Number_Img[1].sprite = ItemCtrl.Number_sprite[temp[1] - '0'];
        } else {
            Number_Img[0].gameObject.SetActive(false);
            Number_Img[1].sprite = ItemCtrl.Number_sprite[temp[0] - '0'];
        }
    }
}

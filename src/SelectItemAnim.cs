/*
 * Animates one of two chosen-item slots. SelectItem sets the item's sprite and count and starts a
 * move from InitPos to the slot while scaling from 0 to 1, and CancelSelectItem snaps the item to
 * the slot and starts the reverse. Update runs whichever animation is on; both share tempSpeed,
 * which each finished animation resets to 0. Select and ItemID expose the choice, and ItemID -1
 * means no item.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SelectItemAnim : MonoBehaviour {

    [HideInInspector]
    public enum Select_Number
    {
        First = 0,
        Second = 1
    }
    [HideInInspector]
    public Select_Number SelectNumber;
    [HideInInspector]
    public int ItemID = -1;
    [HideInInspector]
    public bool Select;
    [HideInInspector]
    public int SelectPos;
    [HideInInspector]
    public Image Item_Img;
    [HideInInspector]
    public Image[] Number_Img;
    [HideInInspector]
    public ItemControl ItemCtrl;
    [HideInInspector]
    public int ItemNumber = 0;

    private Vector3 InitPos = new Vector3(0f,0.9f,0f);
    private Vector3 TargetPos;
    private float Speed = 3f;
    private bool IsSelect = false;
    private bool IsCancel = false;
    private float tempSpeed = 0f;

    void Start()
    {
        ResetSelectItemInfo();
    }

    void Update()
    {
        setSelectAnim();
    }

    /// <summary>
    /// First goes to x -1.7 and Second to x -1, both at y -0.9, and the item starts hidden at
    /// InitPos with scale 0. Select, ItemID and ItemNumber are not cleared here.
    /// </summary>
    public void ResetSelectItemInfo()
    {
        if (SelectNumber == Select_Number.First)
        {
            TargetPos = new Vector3(-1.7f, -0.9f, 90f);
            SelectPos = 0;
        }
        else
        {
            TargetPos = new Vector3(-1f, -0.9f, 90f);
            SelectPos = 1;
        }
        IsSelect = false;
        IsCancel = false;
        transform.position = InitPos;
        transform.localScale = Vector3.zero;
        tempSpeed = 0;
    }

    public void SelectItem(int itemSpriteNumber)
    {
        // This overload always sets the count to 20, shown as the digits 2 and 0.
        ItemNumber = 20;
        ItemID = itemSpriteNumber;
        Select = true;
        IsSelect = true;
        IsCancel = false;
        Item_Img.sprite = ItemCtrl.Items_sprite[ItemID];
        setItemNumber(ItemNumber);
    }
    public void SelectItem(int number, int itemSpriteNumber)
    {
        ItemNumber = number;
        ItemID = itemSpriteNumber;
        Select = true;
        IsSelect = true;
        IsCancel = false;
        Item_Img.sprite = ItemCtrl.Items_sprite[ItemID];
        setItemNumber(ItemNumber);
    }

    public void CancelSelectItem()
    {
        IsSelect = false;
        IsCancel = false;
        Select = false;

        // Snapping to the slot first makes the return start from there, even if the select
        // animation was still running.
        transform.position = TargetPos;
        transform.localScale = Vector3.one;
        tempSpeed = 0;
        IsCancel = true;
        ItemNumber = 0;
        ItemID = -1;
    }

    void setItemNumber(int number)
    {
        // Subtracting '0' turns each digit character into an index into Number_sprite. Only one or
        // two digits are shown, so counts of 100 or more show just the first two digits. A negative
        // number puts '-' at the front and gives an invalid index.
        string tempNumber = number.ToString();
        if (tempNumber.Length > 1)
        {
            // With 20, both images show, 2 and 0; with 7, the first image is hidden and the second
            // shows 7, so a single digit always sits in the second image.
            Number_Img[0].gameObject.SetActive(true);
            Number_Img[1].gameObject.SetActive(true);
            Number_Img[0].sprite = ItemCtrl.Number_sprite[tempNumber[0] - '0'];
            Number_Img[1].sprite = ItemCtrl.Number_sprite[tempNumber[1] - '0'];
        }
        else
        {
            Number_Img[0].gameObject.SetActive(false);
            Number_Img[1].sprite = ItemCtrl.Number_sprite[tempNumber[0] - '0'];
        }
    }

    void setSelectAnim()
    {
        if (IsSelect)
        {
            tempSpeed += Speed * Time.deltaTime;
            // Both Lerps run from fixed ends, so at tempSpeed 0.5 the item is halfway and at half
            // size, about 0.17 seconds in at Speed 3; it snaps home past 0.9, about 0.3 seconds
            // in.
            transform.position = Vector3.Lerp(InitPos, TargetPos, tempSpeed);
            transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, tempSpeed);
            if (tempSpeed > 0.9f)
            {
                IsSelect = false;
                transform.position = TargetPos;
                transform.localScale = Vector3.one;
                tempSpeed = 0;
            }
        }
        // This check is separate from the one above, but SelectItem clears IsCancel and
        // CancelSelectItem clears IsSelect, so at most one animation runs at a time.
        if (IsCancel)
        {
            tempSpeed += Speed * Time.deltaTime;
            // Lerping from the current position eases the return to InitPos, while the scale
            // shrinks linearly from 1 to 0.
            transform.position = Vector3.Lerp(transform.position, InitPos, tempSpeed);
            transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, tempSpeed);
            if (tempSpeed > 0.9f)
            {
                IsCancel = false;
                transform.position = InitPos;
                transform.localScale = Vector3.zero;
                tempSpeed = 0;
            }
        }
    }

}

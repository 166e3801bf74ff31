/*
 * Pops up a gift panel showing an item's picture and name sprites. A click closes it, but only
 * after setAnimOver has marked the animation as finished.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GetGiftControl : MonoBehaviour, IPointerClickHandler {

    [HideInInspector]
    public Animator GetGift_anim;

    [HideInInspector]
    public Image GiftImg, GiftNameImg, GiftNumberImg;

    [HideInInspector]
    public Sprite[] ItemsName_sprite, ItemsNumber_sprite;

    private ItemControl ItemCtrl;

    [HideInInspector]
    public bool IsAnimOver = false;

    // Use this for initialization
    void Start () {
        
    }

    private void OnEnable() {
        if (ItemCtrl == null) {
            ItemCtrl = Manager_MainScene.Manager.ItemCtrl;
        }
        IsAnimOver = false;
    }

    // Update is called once per frame
    void Update () {

    }

    public void setAnimOver() {
        IsAnimOver = true;
    }

    public void setGiftInfo(int itemID) {
        // Activating the object first runs OnEnable, which fetches ItemCtrl from the scene manager
        // before the sprite lookup below needs it. itemID indexes both sprite arrays.
        gameObject.SetActive(true);
        GetGift_anim.Play(0);
        IsAnimOver = false;
        GiftImg.sprite = ItemCtrl.Items_sprite[itemID];
        GiftNameImg.sprite = ItemsName_sprite[itemID];
        GiftNumberImg.sprite = ItemsNumber_sprite[0];
    }

    public void OnPointerClick(PointerEventData eventData) {
        if (IsAnimOver) {
            gameObject.SetActive(false);
        }
    }
}

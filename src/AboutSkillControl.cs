/*
 * Shows one item at a time with its picture, name and intro, and lets arrow buttons step through
 * six items. Each arrow press starts a shrink, a slide of ItemsGroup to the x stored for the new
 * item, and a grow, which Update advances frame by frame through the shared flags and tempSpeed.
 * The name and intro text follow the player's language setting and are refreshed once the slide
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class AboutSkillControl : MonoBehaviour {

    private float Speed = 10f, tempSpeed = 0f;
    /// <summary>
    /// Target x positions for ItemsGroup, one per item. ShowItemID indexes this array, and
    /// setArrowBtn keeps that index within 0 to 5.
    /// </summary>
    private float[] ItemPos = new float[] { 1.95f, 0.97f, 0f, -0.97f, -1.95f, -2.95f };
    private int ShowItemID = 2;
    /// <summary>
    /// An arrow press runs three phases in turn: IsZoomDown shrinks and hides the picture, IsMoving
    /// slides the group, then IsZoomUp grows the picture back to 1.5. All three share tempSpeed,
    /// and each phase resets it to 0 when it ends.
    /// </summary>
    private bool IsMoving = false, IsZoomUp = false, IsZoomDown = false;
    private ItemControl ItemCtrl {
        get {
            return GetComponentInParent<ItemControl>();
        }
    }
    [HideInInspector]
    public Transform ItemsGroup;
    [HideInInspector]
    public Image ItemPic;
    [HideInInspector]
    public Text ItemName_t, ItemIntro_t;
    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update () {
        // Moving runs before zooming. On the frame a slide ends and sets IsZoomUp, the zoom-up
        // therefore starts in that same frame, with tempSpeed already back at 0.
        setItemGroupMoving();
        setItemPicZoomUp();
    }

    private void OnEnable() {
        // Restores the picture for the current ShowItemID at full 1.5 scale. The group's position
        // is left as it was.
        ItemPic.sprite = ItemCtrl.Items_sprite[ShowItemID];
        ItemPic.transform.localScale = Vector3.one * 1.5f;
        setLanguage();
    }

    private void setItemGroupMoving() {
        if (IsMoving) {
            // The lerp factor grows by 10 per second, about 0.167 per frame at 60 fps. It passes
            // 0.9 on the sixth frame, and the group is then snapped exactly onto the target.
            tempSpeed += Speed * Time.deltaTime;
            ItemsGroup.position = Vector3.Lerp(ItemsGroup.position, new Vector3(ItemPos[ShowItemID], 1.1f, 90f), tempSpeed);
            if (tempSpeed > 0.9f) {
                tempSpeed = 0f; IsMoving = false; IsZoomUp = true;
                ItemsGroup.position = new Vector3(ItemPos[ShowItemID], 1.1f, 90f);
                ItemPic.gameObject.SetActive(true);
                ItemPic.sprite = ItemCtrl.Items_sprite[ShowItemID];
                setLanguage();
            }
        }
    }
       
    private void setItemPicZoomUp() {
        if (IsZoomUp) {
            // Zooming runs at twice the slide rate, about 0.333 per frame at 60 fps, so a zoom
            // ends on its third frame.
            tempSpeed += Speed * 2f * Time.deltaTime;
            ItemPic.transform.localScale = Vector3.Lerp(ItemPic.transform.localScale, Vector3.one * 1.5f, tempSpeed);
            if (tempSpeed > 0.9f) {
                ItemPic.transform.localScale = Vector3.one * 1.5f;
                IsZoomUp = false; tempSpeed = 0f;
            }
        }
        if (IsZoomDown) {
            tempSpeed += Speed * 2f * Time.deltaTime;
            ItemPic.transform.localScale = Vector3.Lerp(ItemPic.transform.localScale, Vector3.one, tempSpeed);
            if (tempSpeed > 0.9f) {
                ItemPic.transform.localScale = Vector3.one;
                ItemPic.gameObject.SetActive(false); tempSpeed = 0f;
                // The slide starts only after the picture has been hidden, so the group moves with
                // no picture showing.
                IsZoomDown = false; IsMoving = true;
            }
        }
    }

    private void setLanguage() {
        // Any language value other than "ch" falls back to the English text.
        if (PlayerInfo_Manager.PlayerInfo.Language.ToString().Equals("ch")) {
            ItemName_t.text = PlayerInfo_Manager.PlayerInfo.ItemInfo_List[ShowItemID].Name_ch;
            ItemIntro_t.text = PlayerInfo_Manager.PlayerInfo.ItemInfo_List[ShowItemID].Intro_ch;
        }
        else {
            ItemName_t.text = PlayerInfo_Manager.PlayerInfo.ItemInfo_List[ShowItemID].Name_en;
            ItemIntro_t.text = PlayerInfo_Manager.PlayerInfo.ItemInfo_List[ShowItemID].Intro_en;
        }
    }

    public void setArrowBtn(int index) {
        AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.Normal);
        if (index > 0) {
            // A press past either end still plays the click sound but returns before starting any
            // animation.
            if (ShowItemID == 5) return;
            ShowItemID++;
        } else {
            if (ShowItemID == 0) return;
            ShowItemID--;
        }
        IsZoomDown = true;
    }

    private void setResetInfo() {
        tempSpeed = 0f; ShowItemID = 2;
        IsMoving = false;
    }

    public void setCloseBtn() {
        AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.MemoryCloseBtn);
        gameObject.SetActive(false);
    }

}

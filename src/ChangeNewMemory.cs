/*
 * Steps through the memories unlocked on the clear panel, one per click: a click moves the card
 * off to the left, swaps in the next unlocked sprite from the ClearPanel on the same object and
 * slides it back to the centre. After the last entry a click reveals the clear panel's confirm
 * button instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Change new memory. Boss Ragnarok, Show new Memory when get memory pass.
/// Product by ClearPanel.cs.
/// </summary>
public class ChangeNewMemory : MonoBehaviour, IPointerClickHandler {

  public Transform NewMemory_trans;
  public Image NewMemory_img;
  public int tempNumber;
  public bool IsClick;
  public bool IsShow;
  public bool IsMemoryOver;
  private float Speed = 5f;
  private float tempSpeed;
  private ClearPanel ClearCtrl;

  void Start () {
    ClearCtrl = GetComponent<ClearPanel>();
  }

  void OnEnable () {
    tempNumber = 0;
  }

  void Update () {
    setMemoryMoving();
  }

  private void setMemoryMoving () {
    if (IsClick == true) {
      tempSpeed += Speed * Time.deltaTime;
      NewMemory_trans.position = Vector3.Lerp(NewMemory_trans.position, new Vector3(-7f, NewMemory_trans.position.y, NewMemory_trans.position.z), tempSpeed);
      // Lerp from the current position with a growing t eases the card; at Speed 5, t passes 0.9
      // after about 0.18 s, then the card jumps to x = 7 so the next slide enters from the right.
      if (tempSpeed > 0.9f) {
        NewMemory_trans.position = new Vector3(7f, NewMemory_trans.position.y, NewMemory_trans.position.z);
        tempSpeed = 0;
        IsClick = false;
        IsShow = true;
        NewMemory_img.sprite = PlayerInfo_Manager.PlayerInfo.Memorys_sprite[ClearCtrl.tempNewMemoryID[tempNumber]];
      }
    }
    if (IsShow == true) {
      tempSpeed += Speed * Time.deltaTime;
      NewMemory_trans.position = Vector3.Lerp(NewMemory_trans.position, new Vector3(0f, NewMemory_trans.position.y, NewMemory_trans.position.z), tempSpeed);
      if (tempSpeed > 0.9f) {
        NewMemory_trans.position = new Vector3(0f, NewMemory_trans.position.y, NewMemory_trans.position.z);
        tempSpeed = 0;
        IsShow = false;
      }
    }
  }

  public void OnPointerClick (PointerEventData eventData) {
    // Clicks are ignored until the card has fully zoomed in, with scale x at least 1.
    if (NewMemory_trans.localScale.x >= 1) {
      if (tempNumber < ClearCtrl.tempNewMemoryID.Count - 1) {
        IsClick = true;
        tempNumber++;
      } else {
        if (tempNumber == ClearCtrl.tempNewMemoryID.Count - 1) {
          ClearCtrl.ConfirmBtn.gameObject.SetActive(true);
        }
      }
    }
  }
}

/*
 * Shows one memory card in a gallery: setMemoryInfo fills it from the player's saved memories, and
 * ShowMemory or HideMemory set a start and an end point. setMoving, called from Update, then
 * slides the card between them until it snaps into place, while setMemoryFieldInit places the card
 * at once with no slide.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class MemoryField : MonoBehaviour
{
    [HideInInspector]
    public ObscuredInt ID;
    [HideInInspector]
    public Button FrameBtn;
    [HideInInspector]
    public Button MemoryBtn;
    [HideInInspector]
    public Image MemoryImg;
    [HideInInspector]
    public Sprite NoGainImg;
    [HideInInspector]
    public GameObject NewObj;
    [HideInInspector]
    public GameObject NewLight;
    [HideInInspector]
    public GameObject FrameEffectObj;
    [HideInInspector]
    public Text UnlockAmount_t;

    [HideInInspector]
    public ObscuredBool IsOut = false;
    private Vector3 LeftPos = new Vector3(-5f, 0f, 90f);
    private Vector3 RightPos = new Vector3(5f, 0f, 90f);
    private Vector3 TargetPos = new Vector3(0f, 0f, 90f);
    private float Speed = 3f;
    private float tempSpeed;
    [HideInInspector]
    public ObscuredBool IsMove = false;
    private Vector3 CurrentPos;

    void Start()
    {
    }

    void OnEnable()
    {
    }

	// Update is called once per frame
	void Update () 
    {
        setMoving();
	}

    void setMoving()
    {
        if (IsMove)
        {
            // Lerping from the current position, not from a fixed start, eases the slide. At Speed
            // 3 the fraction passes 0.9 after about 0.3 seconds, when the card is snapped to
            // CurrentPos and IsMove is cleared.
            tempSpeed += Speed * Time.deltaTime;
            transform.position = Vector3.Lerp(transform.position, CurrentPos, tempSpeed);
            if(tempSpeed>0.9f)
            {
                transform.position = CurrentPos;
                IsMove = false;
            }
        }
    }

    public void setMemoryFieldInit(bool isShown)
    {
        IsOut = !isShown;
        if (!IsOut)
        {
            transform.position = TargetPos;
        }
        else
        {
            transform.position = RightPos;
        }
    }

    public void setMemoryInfo(int id)
    {
        ID = id;
        // A key in Save_Dic marks a gained memory, and its bool value switches the new marker, the
        // light and the frame effect together. Sprites are indexed from id 1, so id 1 uses element
        // 0.
        if(PlayerInfo_Manager.PlayerInfo.Save_Dic.ContainsKey(id))
        {
            NewObj.SetActive(PlayerInfo_Manager.PlayerInfo.Save_Dic[id]);
            NewLight.SetActive(PlayerInfo_Manager.PlayerInfo.Save_Dic[id]);
            FrameEffectObj.SetActive(PlayerInfo_Manager.PlayerInfo.Save_Dic[id]);
            MemoryImg.sprite = PlayerInfo_Manager.PlayerInfo.Memorys_sprite[id - 1];
            UnlockAmount_t.gameObject.SetActive(false);
        }
        else
        {
            UnlockAmount_t.gameObject.SetActive(true);
            FrameEffectObj.SetActive(false);
            NewLight.SetActive(true);
            NewObj.SetActive(false);
            // The amount rises by 9000 per id from 1000: id 1 shows 1,000 and id 3 shows 19,000,
            // grouped by the current culture.
            UnlockAmount_t.text = (1000 + (id-1)*9000).ToString("N0");
            MemoryImg.sprite = NoGainImg;
        }
    }

    public void ShowMemory(int index)
    {
        IsMove = true;
        IsOut = !IsOut;
        tempSpeed = 0;
        CurrentPos = TargetPos;
        // A positive index brings the card in from the right, and zero or a negative index from
        // the left; IsOut is flipped on each call rather than set.
        if (index > 0)
        {
            transform.position = RightPos;
        }
        else
        {
            transform.position = LeftPos;
        }

    }

    public void HideMemory(int index)
    {
        IsMove = true;
        IsOut = !IsOut;
        tempSpeed = 0;
        transform.position = TargetPos;
        // For the same index the card leaves towards the side opposite ShowMemory's entry, so an
        // outgoing card and an incoming card move the same way together.
        if (index > 0)
        {
            CurrentPos = LeftPos;
        }
        else
        {
            CurrentPos = RightPos;
        }
        FrameEffectObj.SetActive(false);
    }
}

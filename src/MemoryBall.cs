/*
 * MemoryBall runs one coloured ball's life cycle. setMemoryBallType resets the ball and picks a
 * random colour index, which selects its name, sprite and spark material. SaveToBallsList puts the
 * ball in the PlayManager's SaveBalls_List and lights it. The Explosion coroutine shows the
 * pressed sprite, enlarges the ball, starts sparks and a shrink, and plays the colour's sound.
 * Each frame, Update handles fall-out and spark shutdown, then the shrink, with the " : ex" name
 * suffix marking an exploded ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class MemoryBall : MonoBehaviour {

    [HideInInspector]
    public Image BallSprite;
    [HideInInspector]
    public ParticleSystem Explosion_PS;

    [HideInInspector]
    public Sprite[] Normal_sprite;  // 用來放對象一般狀況
    [HideInInspector]
    public Sprite[] Press_sprite;   // 用來放對象被點擊狀況
    [HideInInspector]
    public Material[] Explosion_Effect;

    // names
    private string[] ColorName = { "red", "green", "blue", "yellow", "purple" };

    /// <summary>
    /// Ranges 0–4 and indexes ColorName, Normal_sprite, Press_sprite and Explosion_Effect;
    /// Normal_sprite also needs an index 5, the greyed look.
    /// </summary>
    [HideInInspector]
    public int TypeNum;
    [HideInInspector]
    public int Group;

    private float Speed = 5.0f;
    /// <summary>
    /// Set once the ball explodes or falls, so the fall branch and the Owl hand-over run at most
    /// once per reset.
    /// </summary>
    private bool IsPress = false;
    /// <summary>
    /// Drives the colour every frame: grey until SaveToBallsList is called, white after.
    /// </summary>
    private bool IsSave = false;
    private bool IsZoom = false;
    private float tempSpeed = 0.0f;

    private PlayManager Play_Manager;

    void Start()
    {
    }

    void OnEnable()
    {
        // Manager_PlayScene.Manager must already be assigned by its Awake when the ball is first
        // enabled.
        if (Play_Manager == null)
            Play_Manager = Manager_PlayScene.Manager.Play_Manager;
    }

    // Update is called once per frame
    void Update() {
        setCloseMemoryBall();
        setZoomSmall();
    }

    // 關卡結束時變小直至關閉
    private void setZoomSmall()
    {
        if (IsZoom)
        {
            // tempSpeed grows by Speed per second, so the shrink eases in and ends after about 0.18 s,
            // where the scale snaps to zero.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, tempSpeed += Speed * Time.deltaTime);
            if (tempSpeed >= 0.9f)
            {
                IsZoom = false;
                transform.localScale = Vector3.zero;
                tempSpeed = 0.0f;
            }
        }
    }

    // 圖案超出一定範圍或因遊戲關閉時，關閉
    private void setCloseMemoryBall()
    {
        // Sparks have stopped while their object is still active: hide them, and if the ball had
        // exploded, hide the whole ball too.
        if ((!Explosion_PS.isPlaying)&&(Explosion_PS.gameObject.activeSelf))
        {
            Explosion_PS.gameObject.SetActive(false);

            if (name.Contains("ex"))
                gameObject.SetActive(false);
        }
        else if ((transform.position.y <= -3.9f)&&(!IsPress))   // 球掉落時
        {
            IsPress = true;
            IsSave = false;
            // Index 5 is the shared greyed sprite for fallen and reset balls.
            BallSprite.sprite = Normal_sprite[5];
            BallSprite.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);   // 表示不可存取

            if (Play_Manager.SaveBalls_List.Contains(this))
                Play_Manager.SaveBalls_List.Remove(this); // 移出完成列表

            // Only balls under a parent named with "Owl" break the combo when they fall.
            if (transform.parent.name.Contains("Owl"))
                Play_Manager.ComboBreak(); // 歸零超級答案
        }

        // 若尚未存取時
        if (!IsSave)
            BallSprite.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);   // 表示不可存取
        else    // 若已存取，則改為一般
            BallSprite.color = Color.white;
    }

    #region "Ball"

    public void ResetMemoryBall()
    {
        // Cancels a pending Explosion so it cannot rename or enlarge the freshly reset ball.
        StopAllCoroutines();
        gameObject.SetActive(true);
        Explosion_PS.Stop();
        IsZoom = false;
        IsPress = false;
        IsSave = false;
        BallSprite.sprite = Normal_sprite[5];
        BallSprite.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);   // 表示不可存取
        // Restores full size after setZoomSmall left the scale at zero.
        transform.localScale = Vector3.one;
        tempSpeed = 0.0f;
    }

    public void SaveToBallsList()
    {
        // 加入events完成列表
        if (!Play_Manager.SaveBalls_List.Contains(this))
            Play_Manager.SaveBalls_List.Add(this);

        IsSave = true;
    }

    // 設定記憶球種類
    public void setMemoryBallType()
    {
        // Reset runs first because it sets sprite 5, which the colour sprite below then replaces.
        ResetMemoryBall();

        // Integer Random.Range excludes the maximum, giving 0–4.
        TypeNum = Random.Range(0, 5);

        // 設定名稱
        name = ColorName[TypeNum];

        // 一般球
        BallSprite.sprite = Normal_sprite[TypeNum];

        // 火花顏色
        Explosion_PS.GetComponent<ParticleSystemRenderer>().material = Explosion_Effect[TypeNum];

    }

    // 爆炸火花效果
    public IEnumerator Explosion()
    {
        // 判斷物件是否開啟
        if (gameObject.activeSelf == false) yield break;

        // 若球為偵探貓時，且尚未被點擊或掉落，啟動下個球圖案
        if (transform.parent.name.Contains("Owl"))
        {
            if (!IsPress)
                if (!Play_Manager.IsFever) transform.parent.GetComponent<BallGroup2>().CallNextBall();
        }

        // 避免球掉落或出去之後，發動者還會繼續運行，導致此下方的Update還是生成，所以特別標記，就會一直出現
        IsPress = true;

        BallSprite.sprite = Press_sprite[TypeNum];

        // Resumes no earlier than the next frame.
        yield return new WaitForSeconds(0.001f);

        // The suffix lets the enlarge and sparks happen once per ball, though the sound plays on
        // every call.
        if (!name.Contains("ex"))
        {
            // 讓球變大
            transform.localScale *= 1.5f;
            Explosion_PS.gameObject.SetActive(true);
            name += " : ex";
            IsZoom = true;
        }

        // 播放音效
        switch (TypeNum)
        {
            // Cases follow ColorName order: red, green, blue, yellow, purple.
            case 0:
                AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.Ball_Red);
                break;
            case 1:
                AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.Ball_Green);
                break;
            case 2:
                AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.Ball_Blue);
                break;
            case 3:
                AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.Ball_Yellow);
                break;
            case 4:
                AudioControl.AudioCtrl._audio.PlayOneShot(AudioControl.AudioCtrl.Ball_Purple);
                break;
        }
    }

    #endregion
}

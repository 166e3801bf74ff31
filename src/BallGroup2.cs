using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Ball Group Type 2. Product by Main Camera.
/// </summary>
public class BallGroup2 : MonoBehaviour {
  
  /// <summary>
  /// Kept in child order; index i is child i.
  /// </summary>
  [HideInInspector] public List<MemoryBall> Ball_List = new List<MemoryBall>();   // To keep Child object...
  [HideInInspector] public RectTransform Rect;                  // To keep this rect.
  [HideInInspector] public Image FrameBar_Img;                  // To keep Frame Bar's Image.
  [HideInInspector] public Sprite[] FrameBar_sprite;            // To change normal or sliver Frame Bar by sprite.
  [HideInInspector] public bool IsSliverBar;
  [HideInInspector] public int OpenBallNumber;
  [HideInInspector] public int tempTypeNumber;
  private bool IsFadeout;
  private float Speed = 5f;                                     // fade out speed...

  void Start () {
  }

  void OnEnable () {
  }

  void Update () {
    setFrameFadeOut();
  }

  /// <summary>
  /// Explosions all child. Product by Dieing.cs.
  /// </summary>
  public int ExplosionAllChild () {
    // A silver bar adds its full ball count on top of the active balls; for example, a 7-ball
    // silver bar with 3 balls left returns 10.
    int SaveBallNumber = 0;
    if (IsSliverBar == true) {
      SaveBallNumber += tempTypeNumber;
    }
    // Cleared so a second call does not add the bonus again.
    IsSliverBar = false;
    for (int i = 0; i < Ball_List.Count; i++) {
      if (Ball_List[i].gameObject.activeSelf == true) {
        SaveBallNumber++;
        StartCoroutine(Ball_List[i].Explosion());
        if (Manager_PlayScene.Manager.Play_Manager.SaveBalls_List.Contains(Ball_List[i])) {
          Manager_PlayScene.Manager.Play_Manager.SaveBalls_List.Remove(Ball_List[i]);
        }
      }
    }
    return SaveBallNumber;
  }

  private void setFrameFadeOut () {
    if (IsFadeout == true) {
      // Alpha drops by Speed per second: at 5 it goes from 1 to 0.1 in about 0.18 s, then the
      // frame is cleared and the group hidden.
      FrameBar_Img.color -= new Color(0, 0, 0, Speed * Time.deltaTime);
      if (FrameBar_Img.color.a <= 0.1f) {
        FrameBar_Img.color = Color.clear;
        IsFadeout = false;
        this.gameObject.SetActive(false);
      }
    }
  }

  /// <summary>
  /// Resets the ball group.
  /// </summary>
  public void ResetBallGroup () {
    IsFadeout = false;
    // Restores full opacity, since the fade left the frame clear.
    FrameBar_Img.color = Color.white;
    AddChildToList();
    setChildNumber();
  }

  /// <summary>
  /// Calls the next ball. Product by MemoryBall.cs.
  /// </summary>
  public void CallNextBall () {
    // Called as each ball is answered; it queues the next ball. After the last ball, a silver bar
    // replays once as a normal bar, otherwise the frame fades.
    OpenBallNumber += 1;
    if (OpenBallNumber < tempTypeNumber) {
      Ball_List[OpenBallNumber].SaveToBallsList();
    } else {
      if (IsSliverBar == true) {
        IsSliverBar = false;
        StartCoroutine(DelayShowBalls());
      } else {
        this.name += ": del";
        IsFadeout = true;
      }
      // Every completed bar adds 2 s to the countdown.
      Manager_PlayScene.Manager.Play_Manager.CountDown_Time += 2f;
    }
  }

  /// <summary>
  /// Polls every 0.05 s, each time in a new coroutine, until the last ball of the bar is inactive;
  /// then the same count is shown again and the first ball is queued.
  /// </summary>
  private IEnumerator DelayShowBalls () {
    yield return new WaitForSeconds(0.05f);
    FrameBar_Img.sprite = FrameBar_sprite[0];
    if (Ball_List[tempTypeNumber - 1].gameObject.activeSelf == false) {
      setChildNumber(tempTypeNumber);
      SaveFirstBall();
    } else {
      StartCoroutine(DelayShowBalls());
    }
  }

  // Ball_List Add Child
  private void AddChildToList () {
    if (Ball_List == null || Ball_List.Count != transform.childCount) {
      Ball_List.Clear();
      for (int i = 0; i < transform.childCount; i++) {
        MemoryBall ball = transform.GetChild(i).GetComponent<MemoryBall>();
        Ball_List.Add(ball);
        Ball_List[i].Group = 2;
      }
    }
  }

  /// <summary>
  /// Element through frirst Chlid to save balls list. Product by MemoryBall.cs.
  /// </summary>
  public void SaveFirstBall () {
    // Only the first ball is queued; CallNextBall queues the rest one at a time.
    Ball_List[0].SaveToBallsList();
  }

  /// <summary>
  /// Sets the child number.
  /// </summary>
  public void setChildNumber () {
    OpenBallNumber = 0;  // Reset it.. Because Not call Next Ball yet.
    // The int overload excludes 9, so a bar holds 6 to 8 balls. The frame grows about 55 units per
    // ball, from 385 for 6 to 495 for 8.
    int BallNumber = Random.Range(6, 9);
    tempTypeNumber = BallNumber;  // Product by Dieing.cs
    switch (BallNumber) {
      case 3:
        Rect.sizeDelta = new Vector2(225, 117);
        break;
      case 4:
        Rect.sizeDelta = new Vector2(280, 117);
        break;
      case 5:
        Rect.sizeDelta = new Vector2(330, 117);
        break;
      case 6:
        Rect.sizeDelta = new Vector2(385, 117);
        break;
      case 7:
        Rect.sizeDelta = new Vector2(440, 117);
        break;
      case 8:
        Rect.sizeDelta = new Vector2(495, 117);
        break;
      case 9:
        Rect.sizeDelta = new Vector2(550, 117);
        break;
      case 10:
        Rect.sizeDelta = new Vector2(600, 117);
        break;
    }

    // Balls from index BallNumber on are hidden, so the group needs at least BallNumber children.
    for (int i = 0; i < Ball_List.Count; i++) {
      if (i < BallNumber) {
        if (Ball_List[i].gameObject.activeSelf == false) {
          Ball_List[i].gameObject.SetActive(true);
        }
        Ball_List[i].setMemoryBallType();
      } else {
        if (Ball_List[i].gameObject.activeSelf == true) {
          Ball_List[i].gameObject.SetActive(false);
        }
      }
    }
    setSliverBar();
  }

  /// <summary>
  /// Reuses the current count and frame size; only the first number balls are reshown.
  /// </summary>
  private void setChildNumber (int number) {
    OpenBallNumber = 0;  // Reset it.. Because Not call Next Ball yet.
    for (int i = 0; i < number; i++) {
      if (Ball_List[i].gameObject.activeSelf == false) {
        Ball_List[i].gameObject.SetActive(true);
      }
      Ball_List[i].setMemoryBallType();
    }
  }

  private void setSliverBar () {
    int Roll = Random.Range(-1, 1);
    Roll = 1;
    // A negative value selects sprite 1 (silver), otherwise sprite 0, so FrameBar_sprite needs two
    // entries.
    if (Roll < 0) {
      IsSliverBar = true;
      FrameBar_Img.sprite = FrameBar_sprite[1];
    } else {
      IsSliverBar = false;
      FrameBar_Img.sprite = FrameBar_sprite[0];
    }
  }
}

using UnityEngine;

/// <summary>
/// BlueBird Control.
/// To let bird flying cross... Product Ball_Group_1...
/// </summary>
public class BlueBird : MonoBehaviour {

  /// <summary>
  /// The carried ball group is this transform's first child.
  /// </summary>
  [HideInInspector] public Transform Bird_trans;
  private Vector3 StartPos;             // Entering direction ...
  private Vector3 EndPos;               // LeaveingDirection ...
  private float CenterY;                // Circle Arc need Center vectoe3 ...
  public float RelPoint;
  private float tempTime;
  private bool IsDrop;
  // Product Ball_Group_1 ...
  private PlayManager Play_Manager;

  void Start () {
  }

  void Update () {
    setFlying();
  }

  void OnEnable () {
    if (Play_Manager == null) {
      Play_Manager = Manager_PlayScene.Manager.Play_Manager;
    }
  }

  /// <summary>
  /// Call this Instance.
  /// </summary>
  public void Call () {
    gameObject.SetActive(true);
    setEnterDirection();
    setArcCenter();
  }

  /// <summary>
  /// Sets the enter direction.
  /// </summary>
  private void setEnterDirection () {
    tempTime = 0;
    // The group drops when the bird is within RelPoint of x = 0.
    RelPoint = Random.Range(0f, 2.33f);
    // The int overload yields -1 or 0, so each side is picked half the time. The heights are 1 to
    // 4.
    int Side = Random.Range(-1, 1);
    if (Side >= 0) {
      // Right Enter..
      StartPos = transform.position = new Vector3(5f, Random.Range(1,5), 0);
      EndPos = new Vector3(-5f, Random.Range(1,5), 0);
      // Mirrors the sprite so the bird faces left while flying right to left.
      transform.localScale = new Vector3(-1, 1, 1);
    } else {
      // Left Enter..
      StartPos = transform.position = new Vector3(-5f, Random.Range(1,5), 0);
      EndPos = new Vector3(5f, Random.Range(1,5), 0);
      transform.localScale = Vector3.one;
    }
  }

  /// <summary>
  /// Sets the arc center.
  /// </summary>
  private void setArcCenter () {
    // CenterY is 5..9 or -10..-6. The arc centre sits CenterY below the midpoint; for example,
    // start (5,2) and end (-5,2) with CenterY 5 give centre (0,-3), an arc bulging upward.
    int Negative = Random.Range (-1, 1);
    if (Negative < 0) {
      CenterY = Random.Range (5, 10);
    } else {
      CenterY = Random.Range (-10, -5);
    }
  }

  /// <summary>
  /// Sets the flying.
  /// </summary>
  private void setFlying () {
    // Steps per frame, not per second, so a flight takes 100 frames at any frame rate; Slerp
    // clamps t at 1.
    tempTime += 0.01f;
    Vector3 center = (StartPos + EndPos) * 0.5f;                // For Circle Arc...
    center -= new Vector3(0f, CenterY, 0);
    Vector3 Rs = StartPos - center;
    Vector3 Re = EndPos - center;
    // Slerp is taken relative to the centre so the bird follows an arc rather than a straight
    // line.
    transform.position = Vector3.Slerp(Rs, Re, tempTime);       // S = interpolation(Rs, Re, tempTime);
    transform.position += center;                               // add Circle center...
                                                                // Product Ball_Group_1...
    if (Mathf.Abs(transform.position.x) <= RelPoint && Bird_trans.childCount > 0) {
      // Drops once per flight; IsDrop is reset only on arrival.
      if (IsDrop == false) {
        // Must run before SetParent: after the group is reparented, GetChild(0) would be another
        // child or fail.
        Bird_trans.GetChild(0).GetComponent<BallGroup1>().setOpenBalls();
        Bird_trans.GetChild(0).SetParent(Play_Manager.Birds_Group);
        IsDrop = true;
      }
    } else {
      // Arrival is within 0.1 of EndPos.x.
      if (Mathf.Abs(transform.position.x - EndPos.x) < 0.1f) {
        IsDrop = false;
        this.gameObject.SetActive(false);
      }
    }
  }
}

/*
 * Drives a cluster of two to five balls carried by a bird. setChildToBird attaches the group under
 * a transform, gathers its MemoryBall children and lays out a random pattern below that transform.
 * Each frame setFallDown lets the group fall once it is no longer under "Blue Bird", and on the
 * first falling frame after setOpenBalls it re-types and registers the shown balls. The group
 * hides itself when all five balls are hidden or it drops below y = -7.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ball Group Type 1. Product by BlueBird.cs.
/// </summary>
public class BallGroup1 : MonoBehaviour {

  /// <summary>
  /// Filled from the children by AddChildToList; setFallDown and the layouts index entries 0 to 4,
  /// so the group needs at least five MemoryBall children.
  /// </summary>
  [HideInInspector] public List<MemoryBall> Ball_List = new List<MemoryBall>(); // To keep Child object when it init...
  private int TypeNumber;
  private bool IsFail;
  private Vector3 parentPos;
  private PlayManager Play_Manager;

  void Start () {
  }

  void OnEnable () {
    if (Play_Manager == null) {
      Play_Manager = Manager_PlayScene.Manager.Play_Manager;
    }
  }

  void Update () {
    setFallDown();
  }

  /// <summary>
  /// Explosions all child. Product by Dieing.cs.
  /// </summary>
  public int ExplosionAllChild () {
    // Counts and explodes only active balls, taking each out of the play manager's SaveBalls_List;
    // an inactive group returns 0 without touching its balls.
    int SaveBallNumber = 0;
    if (gameObject.activeSelf ==  true) {
      for (int i = 0; i < Ball_List.Count; i++) {
        if (Ball_List[i].gameObject.activeSelf == true) {
          SaveBallNumber++;
          StartCoroutine(Ball_List[i].Explosion());
          if (Manager_PlayScene.Manager.Play_Manager.SaveBalls_List.Contains(Ball_List[i])) {
            Manager_PlayScene.Manager.Play_Manager.SaveBalls_List.Remove(Ball_List[i]);
          }
        }
      }
    }
    return SaveBallNumber;
  }

  /// <summary>
  /// Sets the child to bird. Product by BlueBird.cs.
  /// </summary>
  public void setChildToBird (Transform parent_trans) {
    gameObject.SetActive(true);
    transform.SetParent(parent_trans);
    transform.localPosition = Vector3.zero;
    parentPos = parent_trans.position;
    AddChildToList();
    // Random.Range with ints excludes the upper bound, so type is 0 to 3 and the group shows 2 to
    // 5 balls.
    setChildNumberAndPos(Random.Range(0, 4));
  }

  private void setFallDown () {
    // Hides the group once every one of the first five balls is hidden, for example after all were
    // exploded.
    if (Ball_List[0].gameObject.activeSelf == false && Ball_List[1].gameObject.activeSelf == false && Ball_List[2].gameObject.activeSelf == false && Ball_List[3].gameObject.activeSelf == false && Ball_List[4].gameObject.activeSelf == false) {
      gameObject.SetActive(false);
    }
    // While parented to the bird the group rides along; after the bird reparents it, it falls at
    // the play manager's BirdSpeed per second.
    if (transform.parent.name != "Blue Bird") {
      transform.position -= Vector3.up * Play_Manager.BirdSpeed * Time.deltaTime;
      // IsFail is consumed here once, so the shown balls are re-typed and saved only after
      // release, not while carried.
      if (IsFail == true) {
        IsFail = false;
        for (int i = 0; i < TypeNumber; i++) {
          Ball_List[i].setMemoryBallType();
          Ball_List[i].SaveToBallsList();
        }
      }
    }
    if (transform.position.y < -7f) {
      gameObject.SetActive(false);
    }
  }

  public void setOpenBalls () {
    IsFail = true;
  }

  // Ball_List Add Child
  private void AddChildToList () {
    // Rebuilds only when the cached count differs from the child count, so repeated calls reuse
    // the list; Group = 1 tags each ball with this group kind.
    if (Ball_List == null || Ball_List.Count != transform.childCount) {
      Ball_List.Clear();
      for (int i = 0; i < transform.childCount; i++) {
        MemoryBall ball = transform.GetChild(i).GetComponent<MemoryBall>();
        Ball_List.Add(ball);
        Ball_List[i].Group = 1;
      }
    }
  }

  /// <summary>
  /// Sets the child number and position.
  /// </summary>
  /// <param name="type">Type.</param>
  private void setChildNumberAndPos (int type) {
    // Example: type 2 gives TypeNumber 4, so balls 0 to 3 are shown and reset, then placed 0.4,
    // 0.85 (0.25 to each side) and 1.3 below the parent, and ball 4 is hidden.
    TypeNumber = type + 2;
    for (int i = 0; i < TypeNumber; i++) {
      if (Ball_List[i].gameObject.activeSelf == false) {
        Ball_List[i].gameObject.SetActive(true);
      }
      Ball_List[i].ResetMemoryBall();
    }
    switch (type) {
      case 0:
        Ball_List[0].transform.position = new Vector3(parentPos.x, parentPos.y - 0.4f, parentPos.z);
        Ball_List[1].transform.position = new Vector3(parentPos.x, parentPos.y - 0.9f, parentPos.z);
        Ball_List[2].gameObject.SetActive(false);
        Ball_List[3].gameObject.SetActive(false);
        Ball_List[4].gameObject.SetActive(false);
        break;
      case 1:
        Ball_List[0].transform.position = new Vector3(parentPos.x, parentPos.y - 0.4f, parentPos.z);
        Ball_List[1].transform.position = new Vector3(parentPos.x - 0.25f, parentPos.y - 0.85f, parentPos.z);
        Ball_List[2].transform.position = new Vector3(parentPos.x + 0.25f, parentPos.y - 0.85f, parentPos.z);
        Ball_List[3].gameObject.SetActive(false);
        Ball_List[4].gameObject.SetActive(false);
        break;
      case 2:
        Ball_List[0].transform.position = new Vector3(parentPos.x, parentPos.y - 0.4f, parentPos.z);
        Ball_List[1].transform.position = new Vector3(parentPos.x - 0.25f, parentPos.y - 0.85f, parentPos.z);
        Ball_List[2].transform.position = new Vector3(parentPos.x + 0.25f, parentPos.y - 0.85f, parentPos.z);
        Ball_List[3].transform.position = new Vector3(parentPos.x, parentPos.y - 1.3f, parentPos.z);
        Ball_List[4].gameObject.SetActive(false);
        break;
      case 3:
        Ball_List[0].transform.position = new Vector3(parentPos.x, parentPos.y - 0.4f, parentPos.z);
        Ball_List[1].transform.position = new Vector3(parentPos.x - 0.4f, parentPos.y - 0.75f, parentPos.z);
        Ball_List[2].transform.position = new Vector3(parentPos.x + 0.4f, parentPos.y - 0.75f, parentPos.z);
        Ball_List[3].transform.position = new Vector3(parentPos.x - 0.2f, parentPos.y - 1.25f, parentPos.z);
        Ball_List[4].transform.position = new Vector3(parentPos.x + 0.3f, parentPos.y - 1.25f, parentPos.z);
        break;
    }
  }
}

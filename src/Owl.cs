/*
 * Drives one pooled owl that carries a ball group. After Call places it at y 6.5, the owl sinks at
 * PlayManager.BirdSpeed each frame. Once its group's name contains "del", it rises with growing
 * speed instead. Sinking below y -4 marks the group ": del" and breaks the combo. Reaching y 8
 * hides the owl and asks PlayManager for the next bird.
 */
using System;
using UnityEngine;

public class Owl : MonoBehaviour {
    #region 外部參數
    public BallGroup2 Group2_;

    public Transform[] Owl_obj;

    public float tempTime;
    #endregion 外部參數

    private float[] Owl_Pos = new float[2];
    private PlayManager Play_Manager;

    private void Start() {
    }

    private void Update() {
        setFlying();
    }

    private void OnEnable() {
        if (Play_Manager == null) {
            Play_Manager = Manager_PlayScene.Manager.Play_Manager;
        }
    }

    public void Call() {
        gameObject.SetActive(true);
        // This is the int overload of Random.Range, so each target x is a whole number from -4 to
        // 3.
        Owl_Pos[0] = UnityEngine.Random.Range(-4, 4);
        Owl_Pos[1] = UnityEngine.Random.Range(-4, 4);
        transform.position = new Vector3(0, 6.5f, 0);
        tempTime = 0;
        // A group marked "del" is renamed and re-enabled, so that the owl sinks again rather than
        // flying away at once.
        if (Group2_.gameObject.name.Contains("del")) {
            Group2_.gameObject.name = "BallsGroup Owl";
            Group2_.gameObject.SetActive(true);
            Group2_.setChildNumber();
        }
        Group2_.ResetBallGroup();
        Group2_.SaveFirstBall();
    }

    private void setFlying() {
        if (!Group2_.gameObject.name.Contains("del")) {
            transform.position -= Vector3.up * Play_Manager.BirdSpeed * Time.deltaTime;
        } else {
            FlyAway();
        }

        if (transform.position.y >= 8) {
            gameObject.SetActive(false);
            Play_Manager.CallBirds();
            return;
        } else if (transform.position.y < -4) {
            Group2_.name += ": del";
            Play_Manager.ComboBreak();
        }
    }

    public void FlyAway() {
        // Each frame's rise is tempTime - 0.05. At BirdSpeed 1.2 and 0.02 s frames, the steps run
        // about -0.002, 0.046, 0.094: a tiny dip, then speeding up.
        tempTime += (Play_Manager.BirdSpeed * 2) * Time.deltaTime;
        transform.position += Vector3.up * (tempTime - 0.05f);
        Owl_obj[0].localPosition = Vector3.MoveTowards(Owl_obj[0].localPosition, new Vector3(Owl_Pos[0], 0, 0), 0.01f);
        Owl_obj[1].localPosition = Vector3.MoveTowards(Owl_obj[1].localPosition, new Vector3(Owl_Pos[1], 0, 0), 0.01f);
    }
}

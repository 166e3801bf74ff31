/*
 * Fills an intro card with the memory's sprite, indexed from id 1 so id 1 uses element 0, and
 * shows the new marker and frame effect only when IsNew is true.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class MemoryIntroField : MonoBehaviour
{
    [HideInInspector]
    public Image MemoryImg;
    [HideInInspector]
    public GameObject NewObj;
    [HideInInspector]
    public GameObject FrameEffectObj;

    public void setMemoryInfo(int id, bool IsNew)
    {
        MemoryImg.sprite = PlayerInfo_Manager.PlayerInfo.Memorys_sprite[id-1];
        FrameEffectObj.SetActive(IsNew);
        NewObj.SetActive(IsNew);
    }
}

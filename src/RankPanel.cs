using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rank list (MainScene page 4, PlayScene's challenge page). Showing it asks Facebook for the
/// scores; FacebookManager calls setRankFieldInfo once they are in.
/// </summary>
public class RankPanel : MonoBehaviour {

    [HideInInspector]
    public GameObject[] RankField_Obj;  // one row each
    [HideInInspector]
    public Text[] Name_t;
    [HideInInspector]
    public Text[] Score_t;
    [HideInInspector]
    public Image[] Avatar_Img;

    private void OnEnable() {
        FacebookManager.Instance.QueryScores();
    }

    public void setRankFieldInfo() {
        // Highest score first; rows past the list are hidden.
        var rankInfo_List = FacebookManager.Instance.RankInfo_List;
        rankInfo_List.Sort((a, b) => int.Parse(b.Score).CompareTo(int.Parse(a.Score)));
        for (int a = 0; a < RankField_Obj.Length; a++) {
            RankField_Obj[a].SetActive(a < rankInfo_List.Count);
            if (a < rankInfo_List.Count) {
                Name_t[a].text = rankInfo_List[a].Name;
                Score_t[a].text = rankInfo_List[a].Score;
                Avatar_Img[a].sprite = rankInfo_List[a].Avatar;
            }
        }
    }
}

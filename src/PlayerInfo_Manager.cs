using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player's data. Options, soul, best score, item counts, unlocked memories and the round's
/// item pick are kept in PlayerPrefs; the item and memory texts come from Resources/GameInfo.
/// </summary>
public class PlayerInfo_Manager : MonoBehaviour {

    static PlayerInfo_Manager _playerInfo;

    public static PlayerInfo_Manager PlayerInfo {
        get {
            // Made on first use and kept across scenes, as FacebookManager.Instance is.
            if (_playerInfo == null) {
                GameObject go = new GameObject("PlayerInfo_Manager");
                DontDestroyOnLoad(go);
                _playerInfo = go.AddComponent<PlayerInfo_Manager>();
            }
            return _playerInfo;
        }
    }

    [System.Serializable]
    public class ItemInfo {
        public string Name_ch, Name_en, Intro_ch, Intro_en, Dialog_ch, Dialog_en;
    }

    [System.Serializable]
    public class MemoryInfo {
        public string Intro_ch, Intro_en;
    }

    public class SaveInfo {
        public bool IsNew;
    }

    [System.Serializable]
    public class GameInfo {
        public List<ItemInfo> ItemInfo_List;
        public List<MemoryInfo> MemoryInfo_List;
    }

    #region 外部參數
    // In SkillManager's order: Fury, Happiness, Sorrow, Sun, Moon, Demolition.
    [HideInInspector]
    public List<ItemInfo> ItemInfo_List = new List<ItemInfo>();
    [HideInInspector]
    public List<MemoryInfo> MemoryInfo_List = new List<MemoryInfo>();
    [HideInInspector]
    public Sprite[] Memorys_sprite;
    // Unlocked memory order (from 1) → still new. Save_List holds the same in order.
    [HideInInspector]
    public Dictionary<int, bool> Save_Dic = new Dictionary<int, bool>();
    [HideInInspector]
    public List<SaveInfo> Save_List = new List<SaveInfo>();
    // Item → count taken into the round; SelectItemID_List keeps the order of the pick.
    [HideInInspector]
    public Dictionary<int, int> Select_Dic = new Dictionary<int, int>();
    [HideInInspector]
    public List<int> SelectItemID_List = new List<int>();
    #endregion 外部參數

    private ObscuredString language;
    private ObscuredBool music, sound;
    private ObscuredInt mySoul, totalSoul, bestScore;

    #region 屬性
    public ObscuredString Language {
        get { return language; }
        set { language = value; PlayerPrefs.SetString("Language", value); }
    }

    public bool Music {
        get { return music; }
        set { music = value; PlayerPrefs.SetInt("Music", value ? 1 : 0); }
    }

    public bool Sound {
        get { return sound; }
        set { sound = value; PlayerPrefs.SetInt("Sound", value ? 1 : 0); }
    }

    public ObscuredInt MySoul {
        get { return mySoul; }
        set { mySoul = value; PlayerPrefs.SetInt("MySoul", value); }
    }

    public ObscuredInt TotalSoul {
        get { return totalSoul; }
        set { totalSoul = value; PlayerPrefs.SetInt("TotalSoul", value); }
    }

    /// <summary>
    /// Keeps the highest: a lower score leaves it, so FacebookManager.setScore posts only a best.
    /// </summary>
    public ObscuredInt BestScore {
        get { return bestScore; }
        set {
            if (value > bestScore) {
                bestScore = value;
                PlayerPrefs.SetInt("BestScore", value);
            }
        }
    }

    public bool HasNewMemory {
        get { return Save_Dic.ContainsValue(true); }
    }

    /// <summary>
    /// The orders still new, lowest first.
    /// </summary>
    public List<int> NewMemoryID_List {
        get {
            List<int> newMemoryID_List = new List<int>();
            for (int order = 1; order <= Save_Dic.Count; order++) {
                if (Save_Dic[order]) newMemoryID_List.Add(order);
            }
            return newMemoryID_List;
        }
    }

    /// <summary>
    /// The cost of the next memory: 1000 + (its order - 1) * 9000, as MemoryField shows.
    /// </summary>
    public int UnlockSoulAmount {
        get { return 1000 + Save_Dic.Count * 9000; }
    }
    #endregion 屬性

    /// <summary>
    /// Loads everything from PlayerPrefs and the data file; calling it again reloads.
    /// </summary>
    public void PlayerInfo_Init() {
        language = PlayerPrefs.GetString("Language", "en");
        music = PlayerPrefs.GetInt("Music", 1) == 1;
        sound = PlayerPrefs.GetInt("Sound", 1) == 1;
        mySoul = PlayerPrefs.GetInt("MySoul");
        totalSoul = PlayerPrefs.GetInt("TotalSoul");
        bestScore = PlayerPrefs.GetInt("BestScore");

        GameInfo info = JsonUtility.FromJson<GameInfo>(IxriTro.AssetRelate.ResourcesLoadCheckNull<TextAsset>("GameInfo").text);
        ItemInfo_List = info.ItemInfo_List;
        MemoryInfo_List = info.MemoryInfo_List;
        Memorys_sprite = new Sprite[MemoryInfo_List.Count];
        for (int i = 0; i < Memorys_sprite.Length; i++) {
            Memorys_sprite[i] = IxriTro.AssetRelate.ResourcesLoadSprite("Memory" + (i + 1));
        }

        // One flag per unlocked memory, in order: '1' while it is still new.
        Save_Dic.Clear();
        Save_List.Clear();
        string memoryData = PlayerPrefs.GetString("MemoryData");
        for (int i = 0; i < memoryData.Length; i++) {
            Save_Dic.Add(i + 1, memoryData[i] == '1');
            Save_List.Add(new SaveInfo { IsNew = memoryData[i] == '1' });
        }
    }

    #region Memory
    /// <summary>
    /// Unlocks the next memory as new.
    /// </summary>
    public void getNewMemory() {
        if (Save_Dic.Count >= MemoryInfo_List.Count) return;
        Save_Dic.Add(Save_Dic.Count + 1, true);
        Save_List.Add(new SaveInfo { IsNew = true });
        SaveMemoryData();
    }

    public void SaveMemoryData() {
        string memoryData = string.Empty;
        for (int i = 0; i < Save_List.Count; i++) {
            memoryData += Save_List[i].IsNew ? "1" : "0";
        }
        PlayerPrefs.SetString("MemoryData", memoryData);
    }
    #endregion

    #region Items
    /// <summary>
    /// The six saved item counts; a new player has none.
    /// </summary>
    public int[] GetItemsNumberArr() {
        int[] numberArr = new int[6];
        string[] saved = PlayerPrefs.GetString("ItemsNumber").Split(',');
        for (int i = 0; i < saved.Length && saved[i].Length > 0; i++) {
            numberArr[i] = int.Parse(saved[i]);
        }
        return numberArr;
    }

    public void SaveItemNumber(int[] numberArr) {
        PlayerPrefs.SetString("ItemsNumber", string.Join(",", numberArr));
    }

    public void SaveSelectItems() {
        string selectData = string.Empty;
        for (int i = 0; i < SelectItemID_List.Count; i++) {
            selectData += (i > 0 ? "," : "") + SelectItemID_List[i] + ":" + Select_Dic[SelectItemID_List[i]];
        }
        PlayerPrefs.SetString("tempSelectData", selectData);
    }

    /// <summary>
    /// A pick still saved at MainScene's start was never confirmed, or its round was left without
    /// time's up: it is dropped, as PlayManager.setPauseHomeBtn drops it, and no count comes back.
    /// </summary>
    public void CheckSelectData() {
        if (PlayerPrefs.HasKey("tempSelectData")) {
            Select_Dic.Clear();
            SelectItemID_List.Clear();
            PlayerPrefs.DeleteKey("tempSelectData");
        }
    }

    /// <summary>
    /// The reward of a finished ad: one of a random item, shown in the gift popup.
    /// </summary>
    public void GetRandomItem() {
        int itemID = Random.Range(0, 6);
        int[] numberArr = GetItemsNumberArr();
        numberArr[itemID] += 1;
        SaveItemNumber(numberArr);
        Manager_MainScene.Manager.GetGiftCtrl.setGiftInfo(itemID);
    }
    #endregion
}

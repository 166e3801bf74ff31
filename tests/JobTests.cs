/*
 * Plays each job of the game end to end through the Game and Host helpers. Every test starts the
 * game at a known point (Start, ToMain or ToPlay), then drives it with clicks, taps, swipes, keys
 * and timed waits. It checks the current scene, which objects are active, UI texts, PlayerPrefs
 * keys and the state of the scene managers. State carries between steps through PlayerPrefs,
 * static managers such as Manager_MainScene.Manager, Time.timeScale and the Advertisement
 * switches. Each Host.Wait before an assert gives a transition or timer time to finish, so the
 * waits and their lengths are part of what a test checks.
 */
using System.Globalization;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>One short test for each job in shared/JOBS.md, played through the host's scenes.</summary>
public class JobTests
{
    [Fact]
    public void OpeningEasesTheBlurTypesTheStoryAndFadesToTheMenu()
    {
        // The language is set right after Start and before the story begins, so the story is typed
        // in Chinese.
        Game.Start();
        Game.Player.Language = "ch";
        Blur blur = Game.Find<Blur>("Main Camera");
        // The blur holds 10 iterations for just over 3 s, drops into 5–7 by 4.3 s and is switched
        // off by 7 s. The later check proves the value stays frozen once the blur is disabled.
        Host.Wait(3.2f);
        Assert.Equal(10f, blur.iterations);
        Host.Wait(1.1f);
        Assert.InRange(blur.iterations, 5f, 7f);
        Host.Wait(2.7f);
        float eased = blur.iterations;
        Assert.False(blur.enabled);
        Host.Wait(3.4f);
        Assert.Equal(eased, blur.iterations);
        Assert.StartsWith("小女孩", Game.Text("Story"));
        // Fewer than ten characters means the story is still being typed when checked, not written
        // out at once.
        Assert.True(Game.Text("Story").Length < 10);
        // The first tap completes the typed text; only the second tap starts the fade. One second
        // into that fade the scene is still Opening, and the main menu comes four seconds after
        // the tap.
        Host.Tap(600f, 300f);
        Assert.EndsWith("．．．", Game.Text("Story"));
        Host.Tap(600f, 300f);
        Host.Wait(1f);
        Assert.Equal("Opening", Game.Scene);
        Host.Wait(3f);
        Assert.Equal("MainScene", Game.Scene);
    }

    [Fact]
    public void MainMenuChangesPagesTurnsThePanelAndStartsPlay()
    {
        Game.ToMain();
        Assert.True(Game.Active("MainPage"));
        Assert.False(Game.Active("Fade"));
        Assert.False(Game.Active("MemoryNew"));
        Host.Click("Option");
        Host.Wait(0.5f);
        Assert.True(Game.Active("OptionPage"));
        Assert.False(Game.Active("MainPage"));
        // A new memory is gained while the option page is open, so the MemoryNew flag must appear
        // once the main page returns.
        Game.Player.getNewMemory();
        Host.Click("OptionConfirm");
        Host.Wait(0.5f);
        Assert.True(Game.Active("MemoryNew"));

        MainPanelControl main = Manager_MainScene.Manager.MainCtrl;
        Host.Click("Arrow");
        Host.Wait(0.5f);
        Assert.False(main.IsMain);
        // The arrow slides the panel to x 5.625; a swipe on Swipe slides it back to 0 and sets
        // IsMain again.
        Assert.Equal(5.625f, main.Rect.position.x);
        Host.Swipe("Swipe", 900f, 400f);
        Host.Wait(0.5f);
        Assert.True(main.IsMain);
        Assert.Equal(0f, main.Rect.position.x);

        Host.Click("Play");
        // MemoryNew hides at once on Play, but the item page needs the 1.5 s wait to open.
        Assert.False(Game.Active("MemoryNew"));
        Host.Wait(1.5f);
        Assert.True(Game.Active("ItemPage"));
        Host.Key(KeyCode.Return);
        Host.Wait(0.5f);
        Assert.True(Game.Active("MainPage"));
    }

    [Fact]
    public void OptionsSwitchLanguageMusicAndSoundAndSaveThem()
    {
        Game.ToMain();
        Host.Click("Option");
        Host.Wait(0.5f);
        Host.Click("Chinese");
        Host.Click("Music");
        Host.Click("Sound");
        // Each toggle writes its PlayerPrefs key and volume at once, before OptionConfirm, so the
        // checks come straight after the clicks.
        Assert.Equal("ch", PlayerPrefs.GetString("Language"));
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0f, BGMControl.BGMCtrl._audio.volume);
        Assert.Equal(0f, AudioControl.AudioCtrl._audio.volume);
        // Reloading the scene proves the muted music volume is read back from storage, not kept
        // only in memory.
        SceneManager.LoadScene("MainScene");
        Host.Wait(1.5f);
        Assert.Equal(0f, BGMControl.BGMCtrl._audio.volume);
        Host.Click("Option");
        Host.Wait(0.5f);
        Host.Click("Music");
        Assert.Equal(1f, BGMControl.BGMCtrl._audio.volume);
        Host.Click("OptionConfirm");
        Host.Wait(0.5f);
        Assert.True(Game.Active("MainPage"));
        // PlayerInfo_Init rereads the stored settings: Chinese, music on again after the second
        // toggle, sound still off.
        Game.Player.PlayerInfo_Init();
        Assert.True(Game.Player.Language == "ch");
        Assert.True(Game.Player.Music);
        Assert.False(Game.Player.Sound);
    }

    [Fact]
    public void MemoryAlbumBrowsesOpensCardsAndShowsTheSoulBar()
    {
        Game.ToMain();
        Game.Player.Language = "ch";
        Game.Player.MySoul = 20000;
        Game.Player.getNewMemory();
        Game.Player.getNewMemory();
        Host.Click("Memory");
        Host.Wait(0.5f);
        MemoryControl album = Manager_MainScene.Manager.MemoryCtrl;
        Assert.Equal(1, album.CurrentOrder);
        Assert.False(album.ArrowBtn[0].interactable);
        // 20000 soul against the 19000 unlock amount gives this text, and because the soul covers
        // the amount SoulFull shows.
        Assert.Equal("20000 / 19000", Game.Text("Soul"));
        Assert.True(Game.Active("SoulFull"));

        Host.Click("CardA");
        Assert.Equal("回憶 1", Game.Text("Intro"));
        // Opening the first card changes MemoryData to "01".
        Assert.Equal("01", PlayerPrefs.GetString("MemoryData"));
        Host.Click("IntroClose");
        Host.Click("MemoryRight");
        Host.Click("MemoryRight");
        // Two right clicks move from order 1 to 3; its ID shows as the two digit images Number0
        // and Number3.
        Assert.Equal(new[] { "Number0", "Number3" }, album.MemoryID_Img.Select(i => i.sprite.name));
        Assert.Equal("19,000", album.Memorys.First(m => m.ID == 3).UnlockAmount_t.text);
        Host.Click("CardA");
        Assert.Equal("回憶 1", Game.Text("Intro"));
        // Eleven more right clicks go from order 3 to 14, the last of the 14 memories, so the
        // right arrow turns off.
        for (int i = 3; i < 14; i++) Host.Click("MemoryRight");
        Assert.False(album.ArrowBtn[1].interactable);
        Host.Click("AlbumClose");
        Host.Wait(0.5f);
        Assert.True(Game.Active("MainPage"));
    }

    [Fact]
    public void ItemPickTakesTwoSlotsOfAtMostTwentyAndConfirmsIntoTheRound()
    {
        // The inventory is 35, 7, 0, 0, 0, 3 for items 0 to 5; group 2 holds none, so its NoneObj
        // shows.
        Game.ToMain(35, 7, 0, 0, 0, 3);
        Host.Click("Play");
        Host.Wait(1.5f);
        ItemControl items = Manager_MainScene.Manager.ItemCtrl;
        Assert.True(items.ItemsGroup[2].NoneObj.activeSelf);
        Assert.False(items.ItemsGroup[0].NoneObj.activeSelf);
        Host.Click("Item0");
        Assert.Equal(Game.Player.ItemInfo_List[0].Dialog_en, Game.Text("Dialog"));
        Host.Click("Item1");
        Host.Click("Item5");
        // A slot takes at most 20: item 0 fills slot one with 20 and leaves 15; item 1 fills slot
        // two with all 7. With both slots full the click on item 5 is ignored.
        Assert.Equal(new[] { 0, 1 }, Game.Player.SelectItemID_List);
        Assert.Equal(new[] { 20, 7 }, items.SelectGroup.Select(s => s.ItemNumber));
        Assert.Equal(new[] { 15, 0, 0, 0, 0, 3 }, items.ItemsNumber);
        // Clicking a picked item again empties its slot and returns its 7 to the stock. The freed
        // slot then takes item 5's 3, which the saved pick string lists as id:count pairs.
        Host.Click("Item1");
        Assert.Equal(new[] { 15, 7, 0, 0, 0, 3 }, items.ItemsNumber);
        Host.Click("Item5");
        Assert.Equal("0:20,5:3", PlayerPrefs.GetString("tempSelectData"));

        Host.Click("AboutSkill");
        Host.Wait(0.5f);
        Host.Click("SkillRight");
        Host.Wait(0.5f);
        Assert.Equal("Sun", Game.Text("SkillName"));
        Host.Click("SkillClose");
        Host.Click("ItemConfirm");
        Host.Wait(1f);
        Assert.Equal("PlayScene", Game.Scene);
        // Confirming spends what was picked: item 0 keeps its 15, item 1 returns to 7 because it
        // was unpicked, and item 5's 3 are gone. The two picks become Prop0 and Prop1.
        Assert.Equal(new[] { 15, 7, 0, 0, 0, 0 }, Game.Player.GetItemsNumberArr());
        Assert.True(Game.Active("Prop0") && Game.Active("Prop1"));
    }

    [Fact]
    public void FinishedAdOnTheMainSceneGivesOneRandomItem()
    {
        Game.ToMain();
        Host.Click("Play");
        Host.Wait(1.5f);
        Assert.True(Game.Active("AD_Bird"));
        Host.Click("AD_Bird");
        // The stock was empty, so after a finished ad the one index holding 1 is the gift, and the
        // total must be exactly 1.
        int item = System.Array.IndexOf(Game.Player.GetItemsNumberArr(), 1);
        Assert.Equal(1, Game.Player.GetItemsNumberArr().Sum());
        Assert.Equal(1, Manager_MainScene.Manager.ItemCtrl.ItemsNumber[item]);
        Assert.Equal("ItemName" + item, Game.Find<GetGiftControl>("GetGift").GiftNameImg.sprite.name);
        // A click within the first second does not close the gift panel; after a one-second wait
        // the same click does.
        Host.Click("GetGift");
        Assert.True(Game.Active("GetGift"));
        Host.Wait(1f);
        Host.Click("GetGift");
        Assert.False(Game.Active("GetGift"));
    }

    [Fact]
    public void RoundCountsDownAndPopsTheOwlsBarInOrder()
    {
        Game.ToPlay();
        Assert.EndsWith(" s", Game.Text("CountDown"));
        // A round starts between 58 and 60 seconds. Each owl's bar holds 6 to 8 balls, and only
        // one ball waits to be popped at a time.
        Assert.InRange(Game.Play.CountDown_Time, 58f, 60f);
        Owl owl = Game.Play.Owls_List[0];
        int balls = owl.Group2_.tempTypeNumber;
        Assert.InRange(balls, 6, 8);
        Assert.Single(Game.Play.SaveBalls_List);
        for (int i = 0; i < balls; i++) Game.PopNext();
        Assert.Equal(balls, Game.Play.Combo);
        Assert.Equal(balls.ToString(), Game.Text("ComboCount"));
        // Each pop is worth at least 2 points, so a bar of 7 gives at least 14.
        Assert.True(Game.Play.Score >= 2 * balls);
        Assert.True(Game.Find<Image>("Fever").fillAmount > 0f);
        // A finished bar's Group2 gets "del" in its name, then its owl leaves within 5 s and the
        // next owl appears.
        Assert.Contains("del", owl.Group2_.name);
        Game.WaitFor(() => !owl.gameObject.activeSelf, 5f);
        Assert.True(Game.Play.Owls_List[1].gameObject.activeSelf);
        Game.WaitFor(() => Game.Play.CountDown_Time <= 0f);
        // Both values are rounded to one decimal, so the countdown must stop within about 0.05 s
        // of zero, not run on below it.
        Assert.Equal(1f, Game.Play.CountDown_Time + 1f, 1);
    }

    [Fact]
    public void PropsFireTheirSkillTimeAndCountDown()
    {
        // Items 2 and 3 are picked, 2 and 3 of them, as Prop0 and Prop1.
        Game.ToPlay(new[] { 0, 0, 2, 3, 0, 0 }, 2, 3);
        Host.Click("Prop0");
        // Item 2 halves bird speed to 0.6, shows SorrowEF and locks its button for one second. It
        // lowers its count in the saved pick from 2 to 1 and shows Number1.
        Assert.Equal(0.6f, Game.Play.BirdSpeed, 3);
        Assert.True(Game.Active("SorrowEF"));
        Assert.False(Game.Find<Button>("Prop0").interactable);
        Assert.Equal("2:1,3:3", PlayerPrefs.GetString("tempSelectData"));
        Assert.Equal("Number1", Game.Find<PropsBtn>("Prop0").Number_Img[1].sprite.name);
        Host.Wait(1f);
        Assert.True(Game.Find<Button>("Prop0").interactable);
        Host.Click("Prop0");
        // A second use while slowed does not stack; speed is back to 1.2 by 5.1 s after that use.
        Assert.Equal(0.6f, Game.Play.BirdSpeed, 3);
        Host.Wait(5.1f);
        Assert.Equal(1.2f, Game.Play.BirdSpeed, 3);
        Host.Click("Prop1");
        Assert.True(Game.Active("SunEF"));
        // Item 3 holds the countdown between 59.9 and 60 while SunEF shows, for under 2.1 s, and
        // leaves 2 of its 3.
        Assert.InRange(Game.Play.CountDown_Time, 59.9f, 60f);
        Host.Wait(2.1f);
        Assert.False(Game.Active("SunEF"));
        Assert.Equal(2, Game.Player.Select_Dic[3]);
    }

    [Fact]
    public void PauseFreezesTimeThenResumesRetriesOrGoesHome()
    {
        Game.ToPlay(new[] { 0, 0, 0, 5, 0, 0 }, 3);
        Host.Click("Pause");
        Host.Wait(0.5f);
        Assert.Equal(0f, Time.timeScale);
        string countDown = Game.Text("CountDown");
        // With timeScale at 0 the countdown text must not change over two seconds of waiting.
        Host.Wait(2f);
        Assert.Equal(countDown, Game.Text("CountDown"));
        Host.Click("Resume");
        Assert.Equal(1f, Time.timeScale);
        PlayManager first = Game.Play;
        Host.Click("Pause");
        Host.Wait(0.5f);
        Host.Click("PauseRetry");
        Assert.Equal("PlayScene", Game.Scene);
        // Retry loads a new PlayManager and restores the time scale left at 0 by the pause.
        Assert.NotSame(first, Game.Play);
        Assert.Equal(1f, Time.timeScale);
        Host.Click("Pause");
        Host.Wait(0.5f);
        Host.Click("PauseHome");
        Assert.Equal("MainScene", Game.Scene);
        Assert.False(PlayerPrefs.HasKey("tempSelectData"));
        // Home forfeits the pick: all 5 of item 3 were picked, so the stock ends empty and the
        // saved pick is deleted.
        Assert.Equal(new int[6], Game.Player.GetItemsNumberArr());
    }

    [Fact]
    public void TimesUpRefundsUnusedPicksAndOpensTheClearPageOnATap()
    {
        Game.ToPlay(new[] { 0, 0, 0, 20, 0, 0 }, 3);
        // With no ad ready the round ends straight on the times-up panel.
        Advertisement.Ready = false;
        Host.Click("Prop0");
        Game.WaitFor(() => Game.Active("TimesUpPanel"));
        // All 20 were picked and one used, so the unused 19 go back to stock.
        Assert.Equal(new[] { 0, 0, 0, 19, 0, 0 }, Game.Player.GetItemsNumberArr());
        Assert.False(PlayerPrefs.HasKey("tempSelectData"));
        Host.Click("TimesUpPanel");
        // A tap within the first second is ignored; after one second it moves to the clear panel.
        Assert.True(Game.Active("TimesUpPanel"));
        Host.Wait(1f);
        Host.Click("TimesUpPanel");
        Assert.False(Game.Active("TimesUpPanel"));
        Assert.True(Game.Active("ClearPanel"));
    }

    [Fact]
    public void ClearPanelCountsTheSoulUnlocksMemoriesWithTheSurplusAndConfirms()
    {
        Game.ToPlay();
        Advertisement.Ready = false;
        Game.Player.MySoul = 900;
        Game.Play.Score = 10500;
        Game.Play.HightestCombo = 4;
        Game.WaitFor(() => Game.Active("ClearPanel"));
        Host.Wait(4f);
        Assert.Equal("10500", Game.Text("ClearScore"));
        Assert.Equal("4", Game.Text("HighestCombo"));
        // With 900 soul and a 10500 score, two memories unlock and 400 soul are left toward the
        // 19000 needed next. TotalSoul and BestScore take the round's 10500.
        Assert.Equal("400/19000", Game.Text("ClearSoul"));
        Assert.Equal(400, (int)Game.Player.MySoul);
        Assert.Equal(10500, (int)Game.Player.TotalSoul);
        Assert.Equal(10500, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal("11", PlayerPrefs.GetString("MemoryData"));

        ClearPanel clear = Manager_PlayScene.Manager.ClearCtrl;
        Host.Click("ClearConfirm");
        Host.Wait(0.5f);
        // Confirm shows the first new memory and a tap shows the second. While the second shows,
        // ClearConfirm stays hidden until one more tap.
        Assert.Equal("Memory1", clear.NewMemory_Img.sprite.name);
        Host.Click("ClearPanel");
        Host.Wait(0.5f);
        Assert.Equal("Memory2", clear.NewMemory_Img.sprite.name);
        Assert.False(Game.Active("ClearConfirm"));
        Host.Click("ClearPanel");
        Host.Click("ClearConfirm");
        Assert.True(Game.Active("ChallengePanel"));
        Assert.False(Game.Active("ClearPanel"));
    }

    [Fact]
    public void FinishedAdDoublesTheScoreAndCancelCountsItPlain()
    {
        Game.ToPlay();
        Game.Play.Score = 30;
        Game.WaitFor(() => Game.Active("ClearPanel"));
        Host.Wait(1f);
        // While an ad is ready the score stays blank at one second, waiting for the choice on the
        // pop-up.
        Assert.Equal("", Game.Text("ClearScore"));
        Host.Click("AD_Bird");
        Assert.Equal("Watch the video to double the score.\nYour Score : 30", Game.Text("PopContent"));
        Host.Click("PopConfirm");
        Host.Wait(1.5f);
        // A finished ad doubles 30 to 60. In the second round, in Chinese, cancelling keeps the
        // plain 30.
        Assert.Equal("60", Game.Text("ClearScore"));

        Host.Click("ClearConfirm");
        Host.Click("Retry");
        Game.Play.Score = 30;
        Game.Player.Language = "ch";
        Game.WaitFor(() => Game.Active("ClearPanel"));
        Host.Wait(1f);
        Host.Click("AD_Bird");
        Assert.Equal("系統訊息", Game.Text("PopTitle"));
        Host.Click("PopCancel");
        Host.Wait(1f);
        Assert.Equal("30", Game.Text("ClearScore"));
    }

    [Fact]
    public void FacebookFetchesTheProfileListsScoresHighestFirstAndShares()
    {
        Game.Start();
        Assert.Equal("Player", FacebookManager.Instance.ProfileName);
        // Two friends' scores are added before the menu opens. The rank list shows Bob's 500 above
        // Ann's 90, and with only two entries the third row is hidden.
        FB.AddScore("20002", "Ann", 90);
        FB.AddScore("30003", "Bob", 500);
        Game.SkipStory();
        Host.Click("Rank");
        Host.Wait(1.5f);
        Assert.Equal("Bob", Game.Text("Rank1Name"));
        Assert.Equal("500", Game.Text("Rank1Score"));
        Assert.Equal("Ann", Game.Text("Rank2Name"));
        Assert.False(Game.Active("Rank3"));
        Assert.NotNull(Game.Find<Image>("Rank1Avatar").sprite);
        // Each share and invite call is checked only through the text it logs.
        Assert.Contains("Success on share!", Game.Log(() => Host.Click("Share")));
        Assert.Contains(" Share = {\"id\":", Game.Log(() => Host.Click("ShareAPI")));
        Assert.Contains("Success on Invite", Game.Log(() => Host.Click("Invite")));
    }

    [Fact]
    public void PlayerDataReloadsAndDropsAPickLeftAtARestart()
    {
        Game.Start();
        PlayerInfo_Manager player = Game.Player;
        player.Language = "ch";
        player.Sound = false;
        player.MySoul = 5;
        player.TotalSoul = 9;
        player.BestScore = 100;
        // Lowering BestScore from 100 to 50 does not stick; the reload still gives 100.
        player.BestScore = 50;
        player.getNewMemory();
        player.getNewMemory();
        player.Save_List[0].IsNew = false;
        // Of the two new memories, the first is marked seen in both stores, so after the reload
        // only memory 2 counts as new.
        player.Save_Dic[1] = false;
        player.SaveMemoryData();
        player.SaveItemNumber(new[] { 22, 0, 0, 0, 9, 1 });

        // Restart reloads every value from storage; the checks read a fresh PlayerInfo_Manager.
        Game.Restart();
        player = Game.Player;
        Assert.True(player.Language == "ch");
        Assert.True(player.Music);
        Assert.False(player.Sound);
        Assert.Equal(5, (int)player.MySoul);
        Assert.Equal(9, (int)player.TotalSoul);
        Assert.Equal(100, (int)player.BestScore);
        Assert.Equal(new[] { 2 }, player.NewMemoryID_List);
        Assert.Equal(19000, player.UnlockSoulAmount);
        Assert.Equal(14, player.Memorys_sprite.Length);

        // A pick never confirmed gives nothing at the next start.
        Game.SkipStory();
        Host.Click("Play");
        Host.Wait(1.5f);
        Host.Click("Item0");
        Host.Click("Item4");
        // Items chosen on the item page but never confirmed return to stock unchanged at the next
        // start.
        Game.Restart();
        Game.SkipStory();
        Assert.Equal(new[] { 22, 0, 0, 0, 9, 1 }, Game.Player.GetItemsNumberArr());
        Assert.False(PlayerPrefs.HasKey("tempSelectData"));

        // A round left by quitting forfeits its confirmed pick, as Home does.
        Game.Pick(4);
        Game.Restart();
        Game.SkipStory();
        // A confirmed pick of item 4 left by quitting is lost, so its 9 are gone and Select_Dic is
        // empty.
        Assert.Equal(new[] { 22, 0, 0, 0, 0, 1 }, Game.Player.GetItemsNumberArr());
        Assert.False(PlayerPrefs.HasKey("tempSelectData"));
        Assert.Empty(Game.Player.Select_Dic);
    }

    [Fact]
    public void ScreenHelpersMatchTheScreenZoomThePopUpAndSpreadTheIce()
    {
        Game.ToMain();
        Screen.SetResolution(2436, 1125, true);
        SceneManager.LoadScene("MainScene");
        Host.Wait(1f);
        // A wide 2436×1125 screen matches height (1); a 1024×768 screen matches width (0). Each
        // needs a scene reload to take effect.
        Assert.Equal(1f, Game.Find<CanvasScaler>("Canvas").matchWidthOrHeight);
        Screen.SetResolution(1024, 768, true);
        SceneManager.LoadScene("MainScene");
        Host.Wait(1f);
        Assert.Equal(0f, Game.Find<CanvasScaler>("Canvas").matchWidthOrHeight);

        Host.Click("Play");
        Host.Wait(1.5f);
        Host.Click("AboutSkill");
        Transform guide = GameObject.Find("AboutSkillPanel").transform;
        // Right after opening, the guide is scaled under 0.5; it reaches full size within 0.3 s.
        Assert.True(guide.localScale.x < 0.5f);
        Host.Wait(0.3f);
        Assert.Equal(1f, guide.localScale.x);
        // By default a click on the panel does not close it; it does once ClickToClose is set to
        // Yes.
        Host.Click("AboutSkillPanel");
        Assert.True(Game.Active("AboutSkillPanel"));
        guide.GetComponent<PanelZoomUp>().ClickToClose = PanelZoomUp.ClickToClosePanel.Yes;
        Host.Click("AboutSkillPanel");
        Assert.False(Game.Active("AboutSkillPanel"));

        Game.ToPlay(new[] { 0, 0, 1, 0, 0, 0 }, 2);
        Host.Click("Prop0");
        Transform[] ice = Enumerable.Range(0, 4).Select(i => GameObject.Find("Ice" + i).transform).ToArray();
        Assert.All(ice, piece => Assert.InRange(piece.localPosition.x, -3.6f, 3.6f));
        Assert.All(ice, piece => Assert.InRange(piece.localScale.x, 1f, 2f));
        // One item 2 spreads four ice pieces, each inside ±3.6 in x and scaled 1–2, all at
        // different places and sizes.
        Assert.Equal(4, ice.Select(piece => piece.localPosition.x).Distinct().Count());
        Assert.Equal(4, ice.Select(piece => piece.localScale.x).Distinct().Count());
    }

    [Fact]
    public void ToolLibraryHashesParsesFindsUIAndManagesObjects()
    {
        // This is the standard MD5 of "abc" in lowercase hex. The flagged call gives its middle 16
        // characters (from index 8) in uppercase.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", IxriTro.SecureRelate.MD5Type("abc"));
        Assert.Equal("3CD24FB0D6963F7D", IxriTro.SecureRelate.MD5Type("abc", true, true));
        Assert.Equal(2f, IxriTro.TypeRelate.StringToVector2("1.5,2").y);
        Assert.Equal(3f, IxriTro.TypeRelate.StringToVector3("1,2,3").z);
        CultureInfo culture = CultureInfo.CurrentCulture;
        // A German culture writes decimals with a comma; parsing "1.5" as 1.5 here means the parse
        // ignores the current culture. The finally puts the culture back so other tests are not
        // affected.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { Assert.Equal(1.5f, IxriTro.TypeRelate.StringToVector3("1.5,2,3").x); }
        finally { CultureInfo.CurrentCulture = culture; }

        Game.ToMain();
        Input.SetMouse(new Vector3(667f, 375f, 0f), false);
        Assert.True(IxriTro.UGUIRelate.IsPointerOverUIObject());
        Input.SetMouse(new Vector3(5f, 5f, 0f), false);
        Assert.False(IxriTro.UGUIRelate.IsPointerOverUIObject());
        // The overload taking a canvas and a point finds UI at the same spot without the mouse.
        Assert.True(IxriTro.UGUIRelate.IsPointerOverUIObject(Game.Find<Canvas>("Canvas"), new Vector2(667f, 375f)));

        GameObject parent = GameObject.Find("Memory");
        GameObject made = IxriTro.GameObjectRelate.InstantiateGameObject(parent, "Made");
        Assert.Same(parent.transform, made.transform.parent);
        Assert.Equal(parent.transform.position.x, made.transform.position.x);
        GameObject copy = IxriTro.GameObjectRelate.InstantiateGameObject(parent, made);
        // Cloning a named object or a component adds "(Clone)" to the name; every form puts the
        // new object under the parent.
        Assert.Equal("Made(Clone)", copy.name);
        Image image = IxriTro.GameObjectRelate.InstantiateGameObject(parent.transform, Game.Find<Image>("Play"));
        Assert.Equal("Play(Clone)", image.name);
        IxriTro.GameObjectRelate.SwitchObjectActive(made);
        Assert.False(made.activeSelf);
        IxriTro.GameObjectRelate.SetArrayActive(new[] { made, copy }, true);
        IxriTro.GameObjectRelate.SetArrayActive(new[] { image }, false);
        Assert.True(made.activeSelf && copy.activeSelf && !image.gameObject.activeSelf);
        made.transform.localScale = Vector3.zero;
        IxriTro.TransformRelate.ResetTransform(made.transform);
        Assert.Equal(1f, made.transform.localScale.x);
        var rect = (RectTransform)image.transform;
        rect.pivot = Vector2.zero;
        IxriTro.TransformRelate.ResetRectTransform(rect);
        Assert.Equal(0.5f, rect.pivot.x);
        IxriTro.GameObjectRelate.CloseChild(parent.transform);
        Assert.False(made.activeSelf);
        IxriTro.GameObjectRelate.ClearChild(parent.transform);
        Assert.Equal(0, parent.transform.childCount);
        // Unity objects compare as false once destroyed, so ClearChild must destroy the children,
        // not just hide them.
        Assert.False(made);

        Assert.Equal("Memory3", IxriTro.AssetRelate.ResourcesLoadSprite("Memory3").name);
        // A missing sprite gives null and logs the path it tried under Sprites.
        Assert.Contains("Sprites/None", Game.Log(() => Assert.Null(IxriTro.AssetRelate.ResourcesLoadSprite("None"))));
    }
}

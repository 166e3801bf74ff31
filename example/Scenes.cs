// The host example's scenes: what the game's three Unity scenes held, built in code and registered
// with the engine stand-in's SceneManager. Every script sits where the game uses it with the fields
// it reads wired; blank placeholder sprites, clips and materials stand for the art.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds the objects of the game's three scenes in code. Register hands SceneManager one builder
/// per scene name. Each builder first calls Common for the audio objects, camera, event system and
/// scaled canvas, then creates its scene's objects, adds the game's components and assigns their
/// fields one by one, often giving one component to several others. Small helpers do the repeated
/// work, from a bare GameObject with a RectTransform up to whole buttons, rank rows and owl
/// prefabs, plus named sprites, clips and Animators. The class keeps no static state, so every
/// builder call makes a fresh, separate set of objects.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each builder is passed as a method group, so no objects are made here; a scene's objects
    /// appear only when its builder runs.
    /// </summary>
    public static void Register()
    {
        SceneManager.AddScene("Opening", Opening);
        SceneManager.AddScene("MainScene", MainScene);
        SceneManager.AddScene("PlayScene", PlayScene);
    }

    static void Opening()
    {
        // The camera comes back through the out parameter because only this scene adds components
        // to it; the other builders discard it.
        Transform canvas = Common(out GameObject camera);
        // Blur is an image effect of the camera, so the Opening sits on the camera too.
        camera.AddComponent<Blur>().iterations = 10f;
        Opening opening = camera.AddComponent<Opening>();
        GameObject bg = Obj("BG");
        opening.BG = bg.AddComponent<SpriteRenderer>();
        // The fade overlay rests transparent until a tap or Skip fades it in.
        opening.BG.color = new Color(1f, 1f, 1f, 0f);
        // A single 12-second clip with no end event drives the BG object's Animator.
        opening.BG_Anim = Anim(bg, Clip("Opening", 12f));
        opening.content = Add<Text>("Story", canvas);
        // skip is declared and set to null first so the lambda can capture the variable; the
        // lambda reads it at click time, when it already holds the button Btn returned, so Skip
        // receives the very button that was pressed.
        Button skip = null;
        skip = Btn("Skip", canvas, () => opening.Skip(skip));
    }

    static void MainScene()
    {
        // The manager is made first so that its Awake runs before the scripts that read it.
        Manager_MainScene manager = Obj("Manager").AddComponent<Manager_MainScene>();
        // Only the canvas is needed here, so the camera is discarded.
        Transform canvas = Common(out _);
        // The numbers array is shared: ItemControl and MemoryControl both receive this same
        // instance of the ten digit sprites, Number0 to Number9.
        Sprite[] items = Sprites("Item", 6), numbers = Sprites("Number", 10);

        PageControl_Main pageCtrl = Obj("PageControl", canvas).AddComponent<PageControl_Main>();
        string[] pageNames = { "MainPage", "ItemPage", "OptionPage", "MemoryPage", "RankPage" };
        // Pages are made inactive and in this order, and the rest of the builder and the back
        // buttons address them by index (0 main, 1 items, 2 options, 3 memory, 4 rank); ToArray
        // makes each page object once, here, rather than on every enumeration of the query.
        pageCtrl.PageGroup = pageNames.Select(n => Add<PageClass>(n, canvas, false)).ToArray();
        // Three fade sprites, Fade0 to Fade2, and two overlay images sit on the canvas beside the
        // pages, not inside any page.
        pageCtrl.Fade_sprite = Sprites("Fade", 3);
        pageCtrl.FadeImg = Add<Image>("Fade", canvas);
        pageCtrl.FadeImg_Add = Add<Image>("FadeAdd", canvas);
        manager.PageCtrl = pageCtrl;

        // Page 0: the main panel; its "Start" clip calls setGoPlayScene at its end.
        Transform main = pageCtrl.PageGroup[0].transform;
        MainPanelControl mainCtrl = main.gameObject.AddComponent<MainPanelControl>();
        mainCtrl.PageCtrl = pageCtrl;
        mainCtrl.Rect = (RectTransform)main;
        // Idle is listed first and carries no event.
        mainCtrl.Main_anim = Anim(main.gameObject, Clip("Idle", 1f), Clip("Start", 1f, "setGoPlayScene"));
        Btn("Play", main, mainCtrl.setPlayBtn);
        Btn("Option", main, mainCtrl.setOptionBtn);
        // The Memory and Arrow buttons are kept so their New markers can be made as their
        // children.
        Button memoryBtn = Btn("Memory", main, mainCtrl.setMemoryBtn);
        Btn("Rank", main, mainCtrl.setRankBtn);
        Button arrow = Btn("Arrow", main, mainCtrl.SetArrowBtn);
        // NewObj index 0 is the Memory marker and index 1 the Arrow marker; both start active.
        mainCtrl.NewObj = new[] { Obj("MemoryNew", memoryBtn.transform), Obj("ArrowNew", arrow.transform) };
        // The swipe area is an Image carrying MainPanelSwitchControl and no Button, so no click
        // listener is wired for it here.
        Add<Image>("Swipe", main).gameObject.AddComponent<MainPanelSwitchControl>();
        manager.MainCtrl = mainCtrl;

        // Page 1: the item pick, its dialog and the skill guide.
        Transform itemPage = pageCtrl.PageGroup[1].transform;
        ItemControl itemCtrl = itemPage.gameObject.AddComponent<ItemControl>();
        itemCtrl.Number_sprite = numbers;
        itemCtrl.Items_sprite = items;
        // Six item buttons, Item0 to Item5, one per item sprite; slot i of ItemsGroup is the field
        // on button Item i, and each field holds its own button, image, Tens and Ones images,
        // Selected and None markers, and a link back to itemCtrl.
        itemCtrl.ItemsGroup = new ItemField[6];
        for (int i = 0; i < 6; i++)
        {
            // No listener is passed, so the button has none unless ItemField adds one.
            Button button = Btn("Item" + i, itemPage);
            ItemField field = button.gameObject.AddComponent<ItemField>();
            field.ItemBtn = button;
            field.Item_Img = button.image;
            field.Number_Img = Digits(button.transform);
            field.Select_Obj = Obj("Selected", button.transform);
            field.NoneObj = Obj("None", button.transform);
            field.ItemCtrl = itemCtrl;
            itemCtrl.ItemsGroup[i] = field;
        }
        itemCtrl.SelectGroup = new SelectItemAnim[2];
        // The loop index is cast to SelectItemAnim.Select_Number, so slot 0 takes that enum's
        // value 0 and slot 1 its value 1.
        for (int i = 0; i < 2; i++)
        {
            Image slotImg = Add<Image>("Slot" + i, itemPage);
            SelectItemAnim slot = slotImg.gameObject.AddComponent<SelectItemAnim>();
            slot.SelectNumber = (SelectItemAnim.Select_Number)i;
            slot.Item_Img = slotImg;
            slot.Number_Img = Digits(slotImg.transform);
            slot.ItemCtrl = itemCtrl;
            itemCtrl.SelectGroup[i] = slot;
        }
        // The dialog text is a child of DialogBox, so hiding the box hides the text with it.
        itemCtrl.DialogBox = Obj("DialogBox", itemPage);
        itemCtrl.Dialog_t = Add<Text>("Dialog", itemCtrl.DialogBox.transform);
        Btn("ItemConfirm", itemPage, itemCtrl.setConfirmBtn);
        // Back returns to page 0, the main panel, through the page control rather than through
        // itemCtrl.
        Btn("ItemBack", itemPage, () => pageCtrl.setShowPage(0));
        Btn("AboutSkill", itemPage, itemCtrl.OpenAboutSkillPanel);
        // The guide starts inactive; its left and right arrows pass 0 and 1 to setArrowBtn.
        GameObject guide = Obj("AboutSkillPanel", itemPage, false);
        itemCtrl.AboutSkillPanel = guide;
        AboutSkillControl about = guide.AddComponent<AboutSkillControl>();
        about.ItemsGroup = Obj("SkillItems", guide.transform).transform;
        about.ItemPic = Add<Image>("SkillPic", guide.transform);
        about.ItemName_t = Add<Text>("SkillName", guide.transform);
        about.ItemIntro_t = Add<Text>("SkillIntro", guide.transform);
        Btn("SkillLeft", guide.transform, () => about.setArrowBtn(0));
        Btn("SkillRight", guide.transform, () => about.setArrowBtn(1));
        Btn("SkillClose", guide.transform, about.setCloseBtn);
        // The guide is the pop-up that grows in.
        PanelZoomUp zoom = guide.AddComponent<PanelZoomUp>();
        zoom.Speed = 5f;
        zoom.ClickToClose = PanelZoomUp.ClickToClosePanel.No;
        manager.ItemCtrl = itemCtrl;

        // Page 2: options.
        Transform optionPage = pageCtrl.PageGroup[2].transform;
        OptionControl option = optionPage.gameObject.AddComponent<OptionControl>();
        // Two sprites each for music and sound, index 0 and 1; the images they go on are the Music
        // and Sound buttons' own images.
        option.Music_sprite = Sprites("Music", 2);
        option.Sound_sprite = Sprites("Sound", 2);
        option.MusicImg = Btn("Music", optionPage, option.setSwitchMusic).image;
        option.SoundImg = Btn("Sound", optionPage, option.setSwitchSound).image;
        // Each language button gets a marker child, ChineseOn or EnglishOn, and passes its code,
        // "ch" or "en", to setLanguageBtn; the markers, not the buttons, are stored on
        // OptionControl.
        option.Ch_LanObj = Obj("ChineseOn", Btn("Chinese", optionPage, () => option.setLanguageBtn("ch")).transform);
        option.En_LanObj = Obj("EnglishOn", Btn("English", optionPage, () => option.setLanguageBtn("en")).transform);
        Btn("OptionConfirm", optionPage, option.setConfirmBtn);
        manager.OptionControl = option;

        // Page 3: the memory album, two cards that take turns and the intro panel.
        Transform album = pageCtrl.PageGroup[3].transform;
        MemoryControl memory = album.gameObject.AddComponent<MemoryControl>();
        GameObject introObj = Obj("MemoryIntro", album);
        // The intro panel's Animator holds FadeIn then FadeOut, each 0.5 seconds with no events.
        memory.MemoryIntro_anim = Anim(introObj, Clip("FadeIn", 0.5f), Clip("FadeOut", 0.5f));
        memory.MemoryIntro = introObj.AddComponent<MemoryIntroField>();
        memory.MemoryIntro.MemoryImg = Add<Image>("IntroImg", introObj.transform);
        memory.MemoryIntro.NewObj = Obj("IntroNew", introObj.transform);
        memory.MemoryIntro.FrameEffectObj = Obj("IntroFrame", introObj.transform);
        memory.MemoryIntro_t = Add<Text>("Intro", introObj.transform);
        Btn("IntroClose", introObj.transform, memory.setIntroCloseBtn);
        memory.SoulFullEF = Obj("SoulFull", album);
        memory.SoulFullEF2 = Obj("SoulFull2", album);
        memory.SoulAmount_t = Add<Text>("Soul", album);
        memory.SoulAmountImg = Add<Image>("SoulBar", album);
        // The memory number uses the same Tens and Ones pair as the item counts, made directly on
        // the album.
        memory.MemoryID_Img = Digits(album);
        memory.Number_sprite = numbers;
        // ArrowBtn index 0 is the left button and passes 0, index 1 the right one and passes 1, so
        // array order and argument agree.
        memory.ArrowBtn = new[] { Btn("MemoryLeft", album, () => memory.setArrowBtn(0)), Btn("MemoryRight", album, () => memory.setArrowBtn(1)) };
        // Both cards run the same lambda: each is a button calling setMemoryBtn, with its own
        // MemoryField, image and children, and the cost text takes the card's name, giving
        // CardACost and CardBCost; ToArray makes the two cards once.
        memory.Memorys = new[] { "CardA", "CardB" }.Select(name =>
        {
            Button card = Btn(name, album, memory.setMemoryBtn);
            MemoryField field = card.gameObject.AddComponent<MemoryField>();
            field.MemoryBtn = card;
            field.MemoryImg = card.image;
            // Each card gets its own NoGain sprite instance rather than one shared one.
            field.NoGainImg = new Sprite { name = "NoGain" };
            field.NewObj = Obj("New", card.transform);
            field.NewLight = Obj("NewLight", card.transform);
            field.FrameEffectObj = Obj("FrameEffect", card.transform);
            field.UnlockAmount_t = Add<Text>(name + "Cost", card.transform);
            return field;
        }).ToArray();
        Btn("AlbumClose", album, memory.setCloseBtn);
        manager.MemoryCtrl = memory;

        // Page 4: the rank list and the Facebook shares.
        Transform rankPage = pageCtrl.PageGroup[4].transform;
        // Rank adds the RankPanel to the page object itself, fills it with five rows and returns
        // it.
        manager.RankCtrl = Rank(rankPage);
        Btn("RankBack", rankPage, () => pageCtrl.setShowPage(0));
        // The Share, ShareAPI and Invite lambdas read FacebookManager.Instance when clicked, not
        // while the scene is built, so the manager only has to exist by the first click.
        Btn("Share", rankPage, () => FacebookManager.Instance.FBShare("My score", "A new best", "Pop the memories the owls bring.", "http://game-studio.example/share.png"));
        Btn("ShareAPI", rankPage, () => FacebookManager.Instance.ShareIAP("My score", "A new best", "Beat my score!", "Pop the memories the owls bring.", "http://game-studio.example/", "http://game-studio.example/share.png"));
        Btn("Invite", rankPage, () => FacebookManager.Instance.FBInvite());

        // The rewarded ad: the bird asks for it, the gift popup shows the item; its clip calls
        // setAnimOver at its end.
        manager.AD_Bird = Btn("AD_Bird", canvas, manager.ShowRewardedAd).gameObject;
        // The bird hangs from the canvas, not from a page, so switching pages does not hide it; it
        // starts inactive.
        manager.AD_Bird.SetActive(false);
        // The gift popup starts inactive, and its three images are its children.
        GameObject gift = Add<Image>("GetGift", canvas, false).gameObject;
        GetGiftControl giftCtrl = gift.AddComponent<GetGiftControl>();
        giftCtrl.GetGift_anim = Anim(gift, Clip("Gift", 1f, "setAnimOver"));
        giftCtrl.GiftImg = Add<Image>("GiftItem", gift.transform);
        giftCtrl.GiftNameImg = Add<Image>("GiftName", gift.transform);
        giftCtrl.GiftNumberImg = Add<Image>("GiftNumber", gift.transform);
        giftCtrl.ItemsName_sprite = Sprites("ItemName", 6);
        // Only one number sprite, GiftNumber0, against six item names, ItemName0 to ItemName5.
        giftCtrl.ItemsNumber_sprite = Sprites("GiftNumber", 1);
        manager.GetGiftCtrl = giftCtrl;
    }

    static void PlayScene()
    {
        // The managers are made first: DoubleScorePop reads Manager_PlayScene in its Awake.
        GameObject managers = Obj("Manager");
        // All three managers share one GameObject; Manager_PlayScene is given the other two right
        // after they are added.
        Manager_PlayScene manager = managers.AddComponent<Manager_PlayScene>();
        SkillManager skill = managers.AddComponent<SkillManager>();
        PlayManager play = managers.AddComponent<PlayManager>();
        manager.Skill_Manager = skill;
        manager.Play_Manager = play;
        Transform canvas = Common(out _);
        // These arrays are new for this scene and are not the ones MainScene made.
        Sprite[] items = Sprites("Item", 6), numbers = Sprites("Number", 10);

        play.DaySprite = Add<Image>("Day", canvas);
        play.FerverImg = Add<Image>("Fever", canvas);
        play.Score_t = Add<Text>("Score", canvas);
        play.CountDown_t = Add<Text>("CountDown", canvas);
        play.Combo_Obj = Obj("Combo", canvas, false);
        play.Combo_t = Add<Text>("ComboCount", play.Combo_Obj.transform);
        // Five ball buttons, Ball0 to Ball4, each with an Animator holding no clips, kept in
        // ClickEF at the same index as the colour its button passes.
        play.ClickEF = new Animator[5];
        for (int i = 0; i < 5; i++)
        {
            // i is copied because a C# for-loop variable is one variable shared by every
            // iteration; a lambda capturing i would read it at click time, after the loop, and
            // every button would pass 5 instead of 0 to 4.
            int colour = i;
            play.ClickEF[i] = Anim(Btn("Ball" + i, canvas, () => play.setBallsButton(colour)).gameObject);
        }
        // The Wolf Animator has no clips, and WolfEF starts hidden.
        play.Wolf = Anim(Obj("Wolf", canvas));
        play.WolfEF = Obj("WolfEF", canvas, false);
        Btn("Pause", canvas, play.setPauseBtn);
        play.PropsBtn = new PropsBtn[2];
        for (int i = 0; i < 2; i++)
        {
            // The button is made without a listener because the PropsBtn whose method it calls
            // does not exist until it is added to that button's object.
            Button button = Btn("Prop" + i, canvas);
            PropsBtn prop = button.gameObject.AddComponent<PropsBtn>();
            button.onClick.AddListener(prop.setItemNumber);
            prop.ItemBtn = button;
            prop.CoolDowmImg = Add<Image>("CoolDown", button.transform);
            prop.Number_Img = Digits(button.transform);
            prop.Items_sprite = items;
            prop.Number_sprite = numbers;
            play.PropsBtn[i] = prop;
        }
        // The times-up panel starts inactive; its TimesUp child is active, so it shows as soon as
        // the panel does.
        Image timesUp = Add<Image>("TimesUpPanel", canvas, false);
        timesUp.gameObject.AddComponent<TimesUpPanel>().TimesUp_t = Obj("TimesUp", timesUp.transform);
        play.TimesUpPanel = timesUp.gameObject;
        // The pause panel starts inactive, and its three buttons call the PausePanel, not
        // PlayManager.
        GameObject pauseObj = Obj("PausePanel", canvas, false);
        PausePanel pause = pauseObj.AddComponent<PausePanel>();
        Btn("Resume", pauseObj.transform, pause.setResumeBtn);
        Btn("PauseHome", pauseObj.transform, pause.setHomeBtn);
        Btn("PauseRetry", pauseObj.transform, pause.setRetryBtn);
        play.PausePanel = pauseObj;
        manager.PauseCtrl = pause;

        // The skill effects; Sorrow's ice pieces spread themselves when it is shown.
        skill.FuryEF = Obj("FuryEF", canvas, false);
        skill.HappinessEF = Obj("HappinessEF", canvas, false);
        skill.SorrowEF = Obj("SorrowEF", canvas, false);
        // SkillofIce is added before the pieces are made; the four pieces, Ice0 to Ice3, are
        // inactive children, each with an Animator that holds no clips and is stored nowhere.
        skill.SorrowEF.AddComponent<SkillofIce>();
        for (int i = 0; i < 4; i++) Anim(Obj("Ice" + i, skill.SorrowEF.transform, false));
        skill.SunEF = Obj("SunEF", canvas, false);
        skill.MoonEF = Obj("MoonEF", canvas, false);
        skill.DemolitionEF = Obj("DemolitionEF", canvas, false);
        skill.TimePlusEF = Obj("TimePlusEF", canvas, false);

        // The birds fly in world units beside the canvas; the prefabs are kept inactive.
        play.Birds_Group = Obj("Birds").transform;
        // The prefabs have no parent and start inactive, so they neither show nor sit under the
        // scaled canvas.
        play.Owl_prefab = OwlPrefab();
        play.Bird_prefab = Obj("BlueBird", null, false).AddComponent<BlueBird>();
        // The bird's moving part is a child named Blue Bird, with a space, distinct from its root
        // BlueBird.
        play.Bird_prefab.Bird_trans = Obj("Blue Bird", play.Bird_prefab.transform).transform;
        play.Group1_prefab = Obj("BallGroup1", null, false).AddComponent<BallGroup1>();
        // All five balls of BallGroup1 are placed at its origin.
        for (int i = 0; i < 5; i++) Ball(play.Group1_prefab.transform, Vector3.zero);

        // Page 0 is the clear panel, page 1 the challenge panel with the rank list.
        PageControl pageCtrl = Obj("PageControl", canvas).AddComponent<PageControl>();
        // Both panels start inactive; only the clear panel gets an extra Image, added to the
        // PageClass object itself.
        pageCtrl.PageGroup = new[] { Add<PageClass>("ClearPanel", canvas, false), Add<PageClass>("ChallengePanel", canvas, false) };
        pageCtrl.PageGroup[0].gameObject.AddComponent<Image>();
        manager.PageCtrl = pageCtrl;
        Transform clearPage = pageCtrl.PageGroup[0].transform;
        ClearPanel clear = clearPage.gameObject.AddComponent<ClearPanel>();
        // ClearPanel and ChangeNewMemory sit on the same object and are pointed at the same
        // NewMemoryCard transform and image below.
        ChangeNewMemory change = clearPage.gameObject.AddComponent<ChangeNewMemory>();
        GameObject newMemory = Obj("NewMemory", clearPage);
        clear.New_Anim = Anim(newMemory, Clip("NewMemory", 0.5f));
        clear.NewMemory_Img = Add<Image>("NewMemoryCard", newMemory.transform);
        // The card starts at scale zero, so it is invisible until something scales it up.
        clear.NewMemory_Img.transform.localScale = Vector3.zero;
        clear.NewMemoryEF1 = Obj("NewMemoryEF1", clearPage, false);
        clear.NewMemoryEF2 = Obj("NewMemoryEF2", clearPage, false);
        clear.ComboBox = Obj("ComboBox", clearPage);
        clear.Combo_t = Add<Text>("HighestCombo", clear.ComboBox.transform);
        // Kept as a Transform rather than a GameObject, and hidden at once.
        clear.AD_Bird = Btn("AD_Bird", clearPage, clear.setADsBird).transform;
        clear.AD_Bird.gameObject.SetActive(false);
        clear.ConfirmBtn = Btn("ClearConfirm", clearPage, clear.setClearConfirmBtn);
        clear.SoulBarImg = Add<Image>("ClearSoulBar", clearPage);
        clear.Score_t = Add<Text>("ClearScore", clearPage);
        clear.SoulAmount_t = Add<Text>("ClearSoul", clearPage);
        change.NewMemory_trans = clear.NewMemory_Img.transform;
        change.NewMemory_img = clear.NewMemory_Img;
        manager.ClearCtrl = clear;
        Transform challenge = pageCtrl.PageGroup[1].transform;
        // The challenge panel uses the same Rank builder as MainScene's rank page, so both have
        // rows Rank1 to Rank5; its Home and Retry buttons go to PlayManager's pause handlers.
        manager.RankCtrl = Rank(challenge);
        Btn("Home", challenge, play.setPauseHomeBtn);
        Btn("Retry", challenge, play.setPauseRetryBtn);

        // Active at load: its Awake keeps it as the shared pop-up and hides it.
        DoubleScorePop pop = Obj("DoubleScorePop", canvas).AddComponent<DoubleScorePop>();
        // Pop_Obj is a child of the pop-up, and the title, content and both buttons hang from it.
        pop.Pop_Obj = Obj("Pop", pop.transform).transform;
        pop.Title_t = Add<Text>("PopTitle", pop.Pop_Obj);
        pop.Content_t = Add<Text>("PopContent", pop.Pop_Obj);
        Btn("PopConfirm", pop.Pop_Obj, pop.setConfirmBtn);
        Btn("PopCancel", pop.Pop_Obj, pop.setCancelBtn);
    }

    /// <summary>An owl with two parts carrying its bar, "BallsGroup Owl", of 8 balls.</summary>
    static Owl OwlPrefab()
    {
        // The owl is a root object made inactive, like the other prefabs.
        Owl owl = Obj("Owl", null, false).AddComponent<Owl>();
        // Owl_obj index 0 is OwlLeft and index 1 OwlRight.
        owl.Owl_obj = new[] { Obj("OwlLeft", owl.transform).transform, Obj("OwlRight", owl.transform).transform };
        Image frame = Add<Image>("BallsGroup Owl", owl.transform);
        // The bar sits 0.8 units below the owl's origin.
        frame.transform.localPosition = new Vector3(0f, -0.8f, 0f);
        owl.Group2_ = frame.gameObject.AddComponent<BallGroup2>();
        owl.Group2_.Rect = frame.rectTransform;
        owl.Group2_.FrameBar_Img = frame;
        owl.Group2_.FrameBar_sprite = Sprites("FrameBar", 2);
        // Eight balls spaced 0.5 apart from -1.75: i = 0 gives -1.75, i = 3 gives -0.25 and i = 7
        // gives 1.75, so the row is centred on the bar.
        for (int i = 0; i < 8; i++) Ball(frame.transform, new Vector3(-1.75f + 0.5f * i, 0f, 0f));
        return owl;
    }

    /// <summary>
    /// Makes one MemoryBall under group at localPosition: an Image for the ball, an inactive
    /// Explosion child with a particle system and its renderer, and fresh sprite and material
    /// arrays, so no two balls share them.
    /// </summary>
    static void Ball(Transform group, Vector3 localPosition)
    {
        Image image = Add<Image>("Ball", group);
        image.transform.localPosition = localPosition;
        MemoryBall ball = image.gameObject.AddComponent<MemoryBall>();
        ball.BallSprite = image;
        GameObject burst = Obj("Explosion", image.transform, false);
        ball.Explosion_PS = burst.AddComponent<ParticleSystem>();
        // The renderer goes beside the ParticleSystem on the same child.
        burst.AddComponent<ParticleSystemRenderer>();
        ball.Normal_sprite = Sprites("Ball", 6);
        ball.Press_sprite = Sprites("BallPress", 5);
        // Five materials, Spark0 to Spark4, against six normal and five pressed sprites.
        ball.Explosion_Effect = Enumerable.Range(0, 5).Select(i => new Material { name = "Spark" + i }).ToArray();
    }

    /// <summary>
    /// Adds a RankPanel to the page's own object and gives it five rows, each holding a name, a
    /// score and an avatar; the four arrays stay index-aligned, so index i always refers to one
    /// row.
    /// </summary>
    static RankPanel Rank(Transform page)
    {
        RankPanel rank = page.gameObject.AddComponent<RankPanel>();
        const int rows = 5;
        rank.RankField_Obj = new GameObject[rows];
        rank.Name_t = new Text[rows];
        rank.Score_t = new Text[rows];
        rank.Avatar_Img = new Image[rows];
        for (int i = 0; i < rows; i++)
        {
            // Names count from 1 while the arrays count from 0, so index 0 is Rank1.
            rank.RankField_Obj[i] = Obj("Rank" + (i + 1), page);
            rank.Name_t[i] = Add<Text>("Rank" + (i + 1) + "Name", rank.RankField_Obj[i].transform);
            rank.Score_t[i] = Add<Text>("Rank" + (i + 1) + "Score", rank.RankField_Obj[i].transform);
            rank.Avatar_Img[i] = Add<Image>("Rank" + (i + 1) + "Avatar", rank.RankField_Obj[i].transform);
        }
        return rank;
    }

    /// <summary>
    /// What every scene holds: AudioControl and BGMControl (the first ones survive loads, later ones
    /// remove themselves), the camera, the event system and the canvas it returns.
    /// </summary>
    static Transform Common(out GameObject camera)
    {
        AudioControl audio = Obj("Audio").AddComponent<AudioControl>();
        audio._audio = audio.gameObject.AddComponent<AudioSource>();
        // Type.GetFields with no arguments returns only public fields, so every public AudioClip
        // field of AudioControl gets a new clip named after the field; a new clip field there is
        // filled with no change here, while private or non-AudioClip fields are left alone.
        foreach (FieldInfo clip in typeof(AudioControl).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(audio, new AudioClip { name = clip.Name });
        BGMControl bgm = Obj("BGM").AddComponent<BGMControl>();
        bgm._audio = bgm.gameObject.AddComponent<AudioSource>();
        // BGMControl is not scanned, so its two clips are set by name.
        bgm.Main_BGM = new AudioClip { name = "Main_BGM" };
        bgm.Play_BGM = new AudioClip { name = "Play_BGM" };
        camera = Obj("Main Camera");
        // The camera sits at z = -10, in front of the canvas at the origin.
        camera.AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
        Obj("EventSystem").AddComponent<EventSystem>();
        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1334f, 750f);
        canvas.AddComponent<GraphicRaycaster>();
        canvas.AddComponent<CanvasControl>();
        // 750 canvas units span the camera's 10 world units.
        canvas.transform.localScale = Vector3.one * (10f / 750f);
        // Worked: 10 / 750 ≈ 0.0133, so a 120 by 60 button made by Btn spans 1.6 by 0.8 world
        // units, and the 1334-wide reference about 17.8.
        return canvas.transform;
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        // Every object gets a RectTransform, UI or not, so the helpers work the same under the
        // canvas and at the root.
        var go = new GameObject(name, typeof(RectTransform));
        // A null parent leaves the object at the root; localPosition is zeroed after parenting, so
        // every new object starts on its parent's origin.
        go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        // SetActive runs after parenting and before the caller adds anything, so with active false
        // every component the caller adds goes onto an inactive object.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the component, not the object; callers reach the object through gameObject or
    /// transform.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

    static Button Btn(string name, Transform parent, UnityAction onClick = null)
    {
        Image image = Add<Image>(name, parent);
        // Every button is 120 by 60 canvas units, whatever its name.
        image.rectTransform.sizeDelta = new Vector2(120f, 60f);
        Button button = image.gameObject.AddComponent<Button>();
        // A null onClick adds no listener; the prop buttons rely on this and add theirs once
        // PropsBtn exists.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Index 0 is Tens and index 1 Ones, both at the parent's origin.
    /// </summary>
    static Image[] Digits(Transform parent) => new[] { Add<Image>("Tens", parent), Add<Image>("Ones", parent) };

    /// <summary>
    /// Names run from name0 upward: Sprites("Item", 6) gives Item0 to Item5, and a count of 0 gives
    /// an empty array.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();

    static Animator Anim(GameObject go, params AnimationClip[] clips)
    {
        Animator animator = go.AddComponent<Animator>();
        // Each Animator gets its own controller holding the clips in the order given; with no
        // clips the list is empty.
        animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = clips };
        return animator;
    }

    /// <summary>
    /// With an endEvent the clip carries one event at time equal to its length, naming that
    /// function at the clip's last moment: Clip("Gift", 1f, "setAnimOver") gives an event at 1
    /// second. Without one, events is an empty array, never null.
    /// </summary>
    static AnimationClip Clip(string name, float length, string endEvent = null) => new AnimationClip
    {
        name = name,
        length = length,
        events = endEvent == null ? new AnimationEvent[0] : new[] { new AnimationEvent { time = length, functionName = endEvent } },
    };
}

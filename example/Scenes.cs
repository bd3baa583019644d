// Unity's part for the game's two scenes: each builder makes the objects, adds the game's real
// components, sets their public fields and binds each control to its handler as the scene files would.
// No game rule lives here.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builders follow one order: hand-set fields first, then Fill, then binds on what Fill made. Fill
/// keeps any field that is already set, and a bind on a field Fill has not made yet finds null.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These are the exact types Fill makes blanks for. Contains compares types by equality, so a
    /// field typed as a base class or subclass of these, or as one of the game's own components, is
    /// never filled and has to be set by hand.
    /// </summary>
    static readonly Type[] Blank = { typeof(GameObject), typeof(Text), typeof(Image), typeof(Button), typeof(Slider), typeof(Animator), typeof(AudioSource), typeof(SpriteRenderer) };

    public static void Register()
    {
        // Each builder is paired with a scene name; the battle scene's name is "01".
        SceneManager.Register("Home", Home);
        SceneManager.Register("01", Battle);
    }

    /// <summary>
    /// The object is parented before its active flag is set. An inactive object also hides every
    /// child placed under it, which is how the Hide root and the page and window roots keep their
    /// contents out of sight.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>Adds the component, then makes blank art and text for its still-empty engine-typed fields.</summary>
    static T Add<T>(GameObject go, Transform blanks = null) where T : Component
    {
        var component = go.AddComponent<T>();
        // Blanks default to children of the component's own object. Fill runs straight after
        // AddComponent, so the only values it sees are those the component's field initializers
        // set.
        Fill(component, blanks ?? go.transform);
        return component;
    }

    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component => Add<T>(Obj(name, parent, active));

    /// <summary>
    /// Walks the public instance fields by reflection and skips any marked HideInInspector, so
    /// those hidden fields stay null. A single field gets a blank only while it is null, so a
    /// second Fill on the same component adds only what is still missing. An array field is handled
    /// only when the component already allocated it: its null slots get blanks, its length never
    /// changes, and a null array stays null.
    /// </summary>
    static void Fill(Component component, Transform parent)
    {
        foreach (var field in component.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
        {
            if (field.IsDefined(typeof(HideInInspector), false)) continue;
            // Component.name is its object's name, so a blank for a field named Gold_Text on the
            // GameControl object is named GameControl.Gold_Text, and slot 2 of an array field gets
            // the field name plus 2.
            string name = component.name + "." + field.Name;
            if (Blank.Contains(field.FieldType) && field.GetValue(component) == null)
                field.SetValue(component, BlankOf(field.FieldType, name, parent));
            else if (field.FieldType.IsArray && Blank.Contains(field.FieldType.GetElementType()) && field.GetValue(component) is Array array)
                for (int i = 0; i < array.Length; i++)
                    if (array.GetValue(i) == null) array.SetValue(BlankOf(field.FieldType.GetElementType(), name + i, parent), i);
        }
    }

    /// <summary>A plain effect object starts hidden; a text, image, button or sound is a blank one.</summary>
    static object BlankOf(Type type, string name, Transform parent) =>
        type == typeof(GameObject) ? Obj(name, parent, false) : (object)Obj(name, parent).AddComponent(type);

    static Text Label(string name, Transform parent, string text)
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A click on the object runs its handler, as a scene's button binding does; the label is what a player reads on it.</summary>
    static void Bind(GameObject go, UnityAction click, string label = null)
    {
        // The label's Text goes on the clicked object itself, not on a child. An existing Button,
        // such as one Fill made for a Button field, is reused, so the handler lands on the button
        // the component already holds.
        if (label != null) go.AddComponent<Text>().text = label;
        (go.GetComponent<Button>() ?? go.AddComponent<Button>()).onClick.AddListener(click);
    }

    /// <summary>
    /// Makes a fresh active child to act as the button, for example Exit under Option_Way.
    /// </summary>
    static void Bind(string name, Transform parent, UnityAction click, string label = null) => Bind(Obj(name, parent), click, label);

    /// <summary>
    /// The three-slot voiceCoin array is filled at once. On the battle's GameControl object this
    /// gives children GameControl.voiceCoin0 to voiceCoin2, carrying the music, effect and voice
    /// sources.
    /// </summary>
    static _04_MusicControl Music(GameObject go) => Add<_04_MusicControl>(go);

    static void Home()
    {
        var home = Obj("Home").AddComponent<_Home_MapMve>();
        home.MusicControl = Music(Obj("Music"));
        home.Start_Btn = Obj("Start_Btn", home.transform, false);
        home.Start_Btn.AddComponent<Button>().onClick.AddListener(home.Home_Loading);
        Label("Start_Btn.Text", home.Start_Btn.transform, "開始遊戲");
        home.Diff_Obj = Obj("Diff_Obj", home.transform, false);
        Label("Diff_Obj.Text", home.Diff_Obj.transform, "選擇難易度");
        string[] modes = { "簡易模式", "困難模式", "噩夢模式" };
        // x copies i because a C# for loop shares one variable across its iterations, so capturing
        // i would make every button call Diff_Choose(4). Diff2 calls Diff_Choose(2) and shows
        // modes[1], 困難模式.
        for (int i = 1; i <= 3; i++) { int x = i; Bind("Diff" + x, home.Diff_Obj.transform, () => home.Diff_Choose(x), modes[x - 1]); }
        // Runs last, so MusicControl, Start_Btn and Diff_Obj keep their hand-set values and only
        // the still-null engine-typed fields get blanks under Home.
        Fill(home, home.transform);
    }

    /// <summary>
    /// Builds the control object and battle controller first, then each panel that refers to them,
    /// then the party, the monsters and the map pages. A component must exist before the line that
    /// hands it to another.
    /// </summary>
    static void Battle()
    {
        var control = Obj("GameControl");
        var game = control.AddComponent<GameControl>();
        var music = Music(control);
        var language = control.AddComponent<_99_Language>();
        Add<_13_ManaTime>(control);
        // The four-slot Map array gets the inactive blanks GameControl.Map0 to Map3, which Map_Re
        // switches between.
        Add<_05_MapControl>(control);
        // The commentary window is an inactive root, so its three labels and GameControl's other
        // blanks stay hidden along with it.
        game.Interpretation_Black = Obj("Interpretation_Black", null, false);
        var window = game.Interpretation_Black.transform;
        game.Commentary_Title = Label("Commentary_Title", window, "");
        game.Commentary_Text = Label("Commentary_Text", window, "");
        game.Commentary_Annotation = Label("Commentary_Annotation", window, "");
        Fill(game, window);
        // Gold_Text exists only after the Fill above. It is moved out of the window to the active
        // GameControl object so that it is not hidden whenever the window is.
        game.Gold_Text.transform.SetParent(control.transform);
        game.BT = Obj("BattelControl").AddComponent<_07_BattelControl>();
        var bt = game.BT;
        bt.Over_Lv = 30;
        // One Admob object carries all three ad components, and the settlement later reuses this
        // same AdmobGet instance.
        var admob = Obj("Admob");
        bt.m_AdmobBar = admob.AddComponent<AdmobBar>();
        bt.m_AdmobGet = admob.AddComponent<AdmobGet>();
        bt.m_AdmobI = admob.AddComponent<AdmobInterstitial>();
        bt.GrayChange = Make<m_GrayChange>("GrayChange");
        bt.MonsterParent = Obj("MonsterParent");
        // Hide is an inactive root: the speed bar, option menus, wait text and battle note built
        // under it stay hidden while it is inactive.
        bt.Hide = Obj("Hide", null, false);
        bt.Option_Way = Obj("Option_Way");
        // The map offers fight modes 0 and 2; mode 1 starts only from the star page's boss button.
        Bind("Fight0", bt.Option_Way.transform, () => game.Fight_Go(0), "普通怪物");
        Bind("Fight2", bt.Option_Way.transform, () => game.Fight_Go(2), "練習");
        Bind("Exit", bt.Option_Way.transform, bt.Exit, "離開遊戲");
        bt.SpeedBar_Player = Obj("SpeedBar_Player", bt.Hide.transform);
        bt.SpeedBar_Player.AddComponent<Image>();
        bt.Option_1 = Obj("Option_1", bt.Hide.transform, false);
        string[] options = { "Skill", "技能", "Drink", "道具", "Change", "換人", "Run", "逃跑" };
        // options holds name and label pairs. For x = 3, entries 4 and 5 give Option_1.Change,
        // labelled 換人, which calls Option_1_Select(3).
        for (int i = 1; i <= 4; i++) { int x = i; Bind("Option_1." + options[2 * x - 2], bt.Option_1.transform, () => bt.Option_1_Select(x), options[2 * x - 1]); }
        bt.Option_4 = Obj("Option_4", bt.Hide.transform, false);
        bt.Wait_Text = Obj("Wait_Text", bt.Hide.transform, false);
        Label("Wait_Text.Text", bt.Wait_Text.transform, "等待中...");
        // isLose sits on the inactive Lose_Declaration root, and BattelControl keeps that
        // GameObject rather than the component.
        bt.Lose_Declaration = Make<isLose>("Lose_Declaration", null, false).gameObject;
        bt.Lose_Correct = Label("Lose_Correct", bt.Lose_Declaration.transform, "");
        Bind("Lose_Declaration.Leave", bt.Lose_Declaration.transform, () => bt.Exit_Battel(false), "離開");
        bt.m_BattelNote = Make<isBattelNote>("BattelNote", bt.Hide.transform);
        Bind("BattelNote.Close", bt.m_BattelNote.transform, () => bt.m_BattelNote.Open_Close(false), "關閉");
        Bind("BattelNote.Open", bt.Hide.transform, () => bt.m_BattelNote.Open_Close(true), "戰鬥紀錄");

        // The quiz is one inactive Topic object that carries the Animator, _08_Topic,
        // _10_QuestionBank and _11_Scoreboard together. The settlement below gets this same
        // scoreboard instance.
        var topic = Obj("Topic", null, false);
        topic.AddComponent<Animator>();
        bt.Topic = topic.AddComponent<_08_Topic>();
        bt.Topic.MusicControl = music;
        bt.Topic.BattelControl = bt;
        var bank = topic.AddComponent<_10_QuestionBank>();
        var scoreboard = Add<_11_Scoreboard>(topic);
        bt.Topic.Scoreboard = scoreboard;
        for (int i = 0; i < 3; i++)
        {
            var answer = Obj("Ans" + i, topic.transform);
            answer.AddComponent<Button>();
            // Loops here write fixed slots of arrays the components allocate themselves, and Fill
            // never resizes them. So isTest_Option needs at least three entries, Skill_Option
            // four, Player_Hero four, Prop 17, Commodity ten and Word five.
            bt.Topic.isTest_Option[i] = Add<_09_AnsEnter>(answer);
        }
        // Runs after MusicControl, BattelControl, Scoreboard and the answer slots are set, so all
        // of these are kept.
        Fill(bt.Topic, topic.transform);
        // The replay button calls the question bank that sits on the same Topic object.
        Bind("Topic.RePlay", topic.transform, bank.m_RePlay, "重播");

        // The win screen is an inactive root. Its settlement shares the battle controller, music,
        // scoreboard and AdmobGet built above.
        var win = Obj("Win_Obj", null, false);
        var settlement = win.AddComponent<isSettlement>();
        settlement.BattelControl = bt;
        settlement.MusicControl = music;
        settlement.Scoreboard = scoreboard;
        settlement.m_AdmobGet = bt.m_AdmobGet;
        settlement.LvUp_Obj = Make<isLvUp>("LvUp_Obj", win.transform, false);
        var jump = Obj("Win_Score", win.transform);
        jump.AddComponent<Text>();
        var count = jump.AddComponent<test2>();
        count.OverS = 100;
        count.ForS = 10;
        count.TimeS = 2;
        // Re_Obj and AD_Obj exist only after this Fill, so the binds below that read them must
        // come after it.
        Fill(settlement, win.transform);
        // The win screen's continue button and the lose screen's leave button call the same
        // Exit_Battel, with true and false respectively.
        Bind(settlement.Re_Obj, () => bt.Exit_Battel(true), "繼續");
        Bind("Watch_AD", settlement.AD_Obj.transform, settlement.WatchAD, "看廣告領雙倍");
        Bind("LvUp_Obj.Close", settlement.LvUp_Obj.transform, settlement.LvUp_Obj.Closethis, "關閉");
        bt.Win_Obj = win;

        var skills = Obj("Option_2", bt.Hide.transform, false);
        var selection = skills.AddComponent<isSkill_Selection>();
        selection.BattelControl = bt;
        string[][] skillNames = { language.Skill_1_Name, language.Skill_2_Name, language.Skill_3_Name };
        for (int i = 0; i < 4; i++)
        {
            // Make fills each _12_SkillSilence's Skill_Btn array, which the inner loop then binds.
            // Its buttons call Option_2_Select(1) to (3), and the attack button calls
            // Option_2_Select(0).
            var option = selection.Skill_Option[i] = Make<_12_SkillSilence>("Skill_Option" + (i + 1), skills.transform);
            Bind(option.name + ".Attack", option.transform, () => bt.Option_2_Select(0), "普通攻擊");
            // Option i and skill j read entry i * 6 of name array j, so the third option's second
            // skill is labelled Skill_2_Name[12]. Because i runs to 3, each array needs at least
            // 19 entries.
            for (int j = 0; j < 3; j++) { int x = j; Bind(option.Skill_Btn[x].gameObject, () => bt.Option_2_Select(x + 1), skillNames[x][i * 6]); }
        }
        bt.Option_2 = skills;

        var drinks = Obj("Option_3", bt.Hide.transform, false);
        for (int i = 0; i < 8; i++)
        {
            var drink = Obj("Water" + (i + 4), drinks.transform);
            int x = i + 4;
            // isWater is looked up at click time because it is added only after this loop. Water4
            // to Water11 pass 4 to 11 to Drinking.
            Bind(drink, () => drinks.GetComponent<isWater>().Drinking(x));
            Obj("Water" + (i + 4) + ".Text", drink.transform).AddComponent<Text>();
        }
        Add<isWater>(drinks).BattelControl = bt;
        bt.Option_3 = drinks;

        var party = Obj("Player_ALL");
        var all = party.AddComponent<isPlayer_All>();
        all.Skill_Character = Make<isSkill_Character>("Skill_Character");
        // One isValue_Computer serves all four heroes; the value page builds a separate one of its
        // own.
        var computer = party.AddComponent<isValue_Computer>();
        string[] names = { "亞莉亞", "萊諾", "夏佐", "女王蜂" };
        Type[] jobs = { typeof(isMagician), typeof(isWarrior), typeof(isArcher), typeof(isPlayQueen) };
        for (int i = 0; i < 4; i++)
        {
            var hero = Obj("Player" + (i + 1), party.transform);
            // DamegeSE is made each hero's first child, the same layout the monster prefabs keep
            // for GetChild(0).
            Obj("DamegeSE", hero.transform, false).AddComponent<Text>();
            hero.AddComponent<Animator>();
            var player = hero.AddComponent<Player>();
            player.Number_Player = i + 1;
            player.Name_Player = names[i];
            player.Value_Computer = computer;
            // jobs[i] pairs with names[i], so Player1 亞莉亞 gets isMagician and Player4 女王蜂 gets
            // isPlayQueen. The job's blanks go under the hero, after DamegeSE.
            Fill(hero.AddComponent(jobs[i]), hero.transform);
            all.Player_Hero[i] = player;
        }
        // isPlayer_All's blanks, its Change_Btn buttons among them, are created under the Option_4
        // menu.
        Fill(all, bt.Option_4.transform);
        // Button x calls Option_Change(x) and is labelled with hero x's name; the last one, 女王蜂's,
        // is then made non-interactable.
        for (int i = 0; i < 4; i++) { int x = i; Bind(all.Change_Btn[x].gameObject, () => bt.Option_Change(x), names[x]); }
        all.Change_Btn[3].interactable = false;
        // Each sub-menu gets a Back child, for example Option_2.Back, that calls Re_Option.
        foreach (var menu in new[] { bt.Option_2, bt.Option_3, bt.Option_4 }) Bind(menu.name + ".Back", menu.transform, bt.Re_Option, "返回");
        bt.m_Player = all;
        // The controller is filled only after every hand-set field, so its remaining blanks land
        // under Hide.
        Fill(bt, bt.Hide.transform);
        for (int i = 0; i < 5; i++)
        {
            // There are five buff slots each for the party and the monster, and each text is moved
            // under its own icon. Monster.BuffRe draws through M_Buff_Img and M_Buff_Txt.
            bt.P_Buff_Txt[i].transform.SetParent(bt.P_Buff_Img[i].transform);
            bt.M_Buff_Txt[i].transform.SetParent(bt.M_Buff_Img[i].transform);
        }

        var distribution = Obj("MonsterDistribution").AddComponent<isMonsterDistribution>();
        // After the title, the arguments are appear, no-appear, HP, Str, Def, Agi, Luk and gold.
        // Each range starts where the one before ends: 1 to 11, 11 to 21, 21 to 31.
        distribution.Normal_Monster = new[]
        {
            Monster<isSnowWolf>("Monster_001", "雪狼", 1, 11, 150, 9, 4, 18, 5, 60),
            Monster<isSoul>("Monster_002", "亡魂", 11, 21, 320, 14, 8, 20, 6, 120),
            Monster<isSnowWolf>("Monster_003", "冰原狼王", 21, 31, 700, 24, 20, 26, 12, 200),
        };
        // Monster_017 is kept apart from Normal_Monster, with the full 1 to 31 range and with Def
        // and Luk both 0.
        distribution.Monster_017 = Monster<isSoul>("Monster_017", "木頭人", 1, 31, 80, 5, 0, 14, 0, 20);
        var boss = Monster<isYukihime>("Boss", "舞雪姬", 1, 31, 400, 7, 10, 18, 8, 300);
        boss.isMainBoss = 1;
        boss.isMVP = true;
        // The one boss prefab is registered under every path from Boss/101 to Boss/133 except
        // Boss/130, 32 paths in all.
        for (int lv = 101; lv <= 133; lv++) if (lv != 130) Resources.Register("Boss/" + lv, boss.gameObject);
        bt.MonsterDistribution = distribution;

        Pages(game);
    }

    /// <summary>A monster prefab, kept inactive: the battle works on a fresh clone.</summary>
    static Monster Monster<T>(string name, string title, int appear, int noAppear, int hp, int str, int def, int agi, int luk, int gold) where T : Component
    {
        var go = Obj(name, null, false);
        // DamegeSE must be the first child, because Monster.Awake takes GetChild(0) as its damage
        // text; the Animator on the root is what Awake's GetComponent finds.
        Obj("DamegeSE", go.transform, false).AddComponent<Text>();
        go.AddComponent<Animator>();
        var monster = go.AddComponent<Monster>();
        monster.Name_Monster = title;
        monster.m_Appear = appear;
        monster.m_NoAppear = noAppear;
        monster.HP = hp;
        monster.Str = str;
        monster.Def = def;
        monster.Agi = agi;
        monster.Luk = luk;
        // The behaviour T is found by type in ReLife and isAtk. Fill puts its blanks after
        // DamegeSE, which keeps child 0 unchanged.
        Add<T>(go);
        // Water_Max 3 and Prop_Max 5 are the same for every monster; only Gold comes from the
        // caller.
        monster.Treasure = go.AddComponent<isTreasure>();
        monster.Treasure.Gold = gold;
        monster.Treasure.Water_Max = 3;
        monster.Treasure.Prop_Max = 5;
        return monster;
    }

    /// <summary>
    /// Each page is an inactive root whose own controls are wired here. The loop at the end adds
    /// the map's open buttons and every page's close button.
    /// </summary>
    static void Pages(GameControl game)
    {
        var bag = Obj("Bag", null, false);
        var bagPage = bag.AddComponent<isBag_Page>();
        bagPage.GameControl = game;
        bagPage.m_BagOpen_Post = Make<isBagOpen>("BagOpen", bag.transform, false);
        // Bag_Prop5 calls Display_Value(5): the handler number is one-based while the Prop slot is
        // zero-based.
        for (int i = 0; i < 17; i++)
        {
            var prop = Obj("Bag_Prop" + (i + 1), bag.transform);
            Obj("Bag_Prop" + (i + 1) + ".Icon", prop.transform).AddComponent<Image>();
            Obj("Bag_Prop" + (i + 1) + ".Count", prop.transform).AddComponent<Text>();
            bagPage.Prop[i] = prop.AddComponent<isBag_Prop>();
            int x = i + 1;
            Bind(prop, () => bagPage.Display_Value(x));
        }
        Fill(bagPage, bag.transform);
        // Bag_Open exists only after the Fill above.
        Bind(bagPage.Bag_Open, bagPage.Open_Bag, "使用");
        Bind("BagOpen.Close", bagPage.m_BagOpen_Post.transform, () => bagPage.m_BagOpen_Post.gameObject.SetActive(false), "關閉");

        var shop = Obj("Shop", null, false).AddComponent<isShop>();
        // Slots 0..5 are sold for gold, 6..9 for an empty bottle and materials.
        (string, string, string, int, string, int)[] goods =
        {
            ("紅色藥水", "Prop_4", "Gold", 50, "", 0), ("黃色藥水", "Prop_5", "Gold", 120, "", 0),
            ("白色藥水", "Prop_6", "Gold", 280, "", 0), ("瑪娜藥水", "Prop_7", "Gold", 200, "", 0),
            ("賢者之石", "Prop_17", "Gold", 500, "", 0), ("空瓶子", "Prop_3", "Gold", 30, "", 0),
            ("龍炎藥劑", "Prop_8", "Prop_3", 1, "Prop_12", 3), ("龜甲藥劑", "Prop_9", "Prop_3", 1, "Prop_13", 3),
            ("神樹藥劑", "Prop_10", "Prop_3", 1, "Prop_16", 3), ("蛇毒藥劑", "Prop_11", "Prop_3", 1, "Prop_14", 3),
        };
        for (int i = 0; i < 10; i++)
        {
            var item = Obj("Commodity" + i, shop.transform).AddComponent<isShop_Commodity>();
            (item.CommoditName, item.Commodity_Text, item.price_Text_1, item.price_Money_1, item.price_Text_2, item.price_Money_2) = goods[i];
            item.Commodity_Quantity = 1;
            Fill(item, item.transform);
            // A zero second price marks a gold-only item: its blank second price text is dropped
            // from the field, so only one price line gets text. Slot 6 shows Prop_3 1 and Prop_12
            // 3; slot 0 shows only Gold 50.
            if (item.price_Money_2 == 0) item.price_Text02 = null;
            item.price_Text01.text = item.price_Text_1 + " " + item.price_Money_1;
            if (item.price_Text02 != null) item.price_Text02.text = item.price_Text_2 + " " + item.price_Money_2;
            Label("Commodity" + i + ".Name", item.transform, item.CommoditName);
            int slot = i;
            // Buy_Btn exists only because Fill made it, and slot is copied for the lambda as in
            // the other loops.
            item.Buy_Btn.onClick.AddListener(() => shop.isBuy(slot));
            shop.Commodity[i] = item;
        }
        Fill(shop, shop.transform);
        string[] packs = { "移除廣告", "支持禮包", "贊助禮包", "乾爹/乾媽禮包" };
        for (int i = 0; i < 4; i++) { int x = i; Bind("Shop.Pack" + x, shop.transform, () => shop.isDescription(x), packs[x]); }

        var book = Obj("Japan_Page", null, false);
        book.AddComponent<GoJyuOn>();
        // The question bank sits on the Topic object, so it is reached through _08_Topic, and it
        // gets the same GoJyuOn the book page holds.
        game.BT.Topic.GetComponent<_10_QuestionBank>().isGoJyuOn = book.GetComponent<GoJyuOn>();
        var japan = book.AddComponent<isJapan_Page>();
        japan.Evolution = Make<isJapan_Evolution>("Evolution", book.transform, false);
        for (int i = 0; i < 5; i++)
        {
            var card = Obj("Word" + i, book.transform);
            foreach (var part in new[] { "Hiragana", "Katakana", "Roma" }) Obj("Word" + i + "." + part, card.transform).AddComponent<Text>();
            int x = i;
            // Each card has two controls: its Evolution_Btn child calls isEvolution(x), and a
            // click on the card itself plays its voice.
            Bind("Word" + x + ".Evolution_Btn", card.transform, () => japan.isEvolution(x));
            Bind(card, () => japan.PlayVoice(x));
            japan.Word[i] = card.AddComponent<isJapan_Word>();
        }
        Fill(japan, book.transform);
        Bind(japan.N_Btn.gameObject, () => japan.Page_Change(true), "下一冊");
        Bind(japan.P_Btn.gameObject, () => japan.Page_Change(false), "上一冊");
        // There is one button per Number_50 row, labelled with the hiragana at that row's first
        // index: a row starting at 5 shows か. Number_50 comes from isJapan_Page itself, since Fill
        // never fills int arrays.
        for (int i = 0; i < japan.Number_50.Length; i++) { int x = i; Bind("Japan_Page.Row" + x, book.transform, () => japan.ReWord(x), book.GetComponent<GoJyuOn>().Hiragana[japan.Number_50[x][0]]); }
        Bind("Evolution.Close", japan.Evolution.transform, japan.Evolution.Close_Evolution, "關閉");

        var talents = Obj("Success_Page", null, false);
        string[][] inner = { new[] { "逃跑 Lv", "成功率 ", "%" }, new[] { "普攻 Lv", "附加機率 ", "%" }, new[] { "藥水 Lv", "回復 +", "%" }, new[] { "技能 Lv", "傷害 +", "%" },
            new[] { "天賦5 Lv", "效果 ", "" }, new[] { "天賦6 Lv", "效果 ", "" }, new[] { "天賦7 Lv", "效果 ", "" }, new[] { "距離 Lv", "加成 +", "%" } };
        for (int i = 0; i < 8; i++)
        {
            var talent = Obj("Talent" + (i + 1), talents.transform);
            Obj("Talent" + (i + 1) + ".Icon", talent.transform).AddComponent<Button>();
            Obj("Talent" + (i + 1) + ".Text", talent.transform).AddComponent<Text>();
            var upgrade = Obj("Talent" + (i + 1) + ".Upgrade_Btn", talent.transform).AddComponent<Button>();
            int x = i + 1;
            // isSuccess_Page is looked up at click time because it is added only after this loop;
            // Talent3's upgrade passes 3.
            Bind(upgrade.gameObject, () => talents.GetComponent<isSuccess_Page>().isUpgrade(x));
            var achievement = talent.AddComponent<isSuccess_Achievement>();
            achievement.Upgrade_Btn = upgrade;
            // Add is 9, 7 and 4 for the first three talents, 2 for the eighth, and 1 for talents 4
            // to 7.
            achievement.Add = i == 0 ? 9 : i == 1 ? 7 : i == 2 ? 4 : i == 7 ? 2 : 1;
            achievement.Inner_text = inner[i];
            Fill(achievement, talent.transform);
        }
        // Takes the _04_MusicControl that Music put on GameControl, the same instance the topic
        // and settlement hold.
        Add<isSuccess_Page>(talents).MusicControl = game.GetComponent<_04_MusicControl>();

        var value = Obj("Value_Page", null, false);
        value.AddComponent<Animator>();
        value.AddComponent<isValue_Computer>();
        var valuePage = Add<isValue_Page>(value);
        valuePage.GameControl = game;
        // AddBtn 0 to 3 raise abilities 1 to 4. Skill_Name[0] opens the hero introduction, and
        // Skill_Name[1] to [4] call Display_Value(0) to (3).
        for (int i = 0; i < 4; i++) { int x = i; Bind(valuePage.AddBtn[x].gameObject, () => valuePage.UpgradeAbility(x + 1)); }
        Bind("Value_Page.Next", value.transform, () => valuePage.Exchange(1), "下一位");
        Bind("Value_Page.Prev", value.transform, () => valuePage.Exchange(-1), "上一位");
        Bind(valuePage.Skill_Name[0].gameObject, valuePage.IntroductionHero);
        for (int i = 0; i < 4; i++) { int x = i; Bind(valuePage.Skill_Name[x + 1].gameObject, () => valuePage.Display_Value(x)); }

        var star = Make<isStar>("Star_Page", null, false);
        // Fill made the HP image and text as children of the star object, so they are moved under
        // BossHP_Cavnas.
        star.BossHP_Img.transform.SetParent(star.BossHP_Cavnas.transform);
        star.BossHP_Lave.transform.SetParent(star.BossHP_Cavnas.transform);
        // Boss mode 1 starts here only, after the star page is hidden.
        Bind(star.BossBtn_SE, () => { star.gameObject.SetActive(false); game.Fight_Go(1); }, "Boss");
        var sound = Make<System_Music>("System_Music", null, false);
        sound.Voice_Slider.onValueChanged.AddListener(sound.Voice_Change);
        sound.Music_Slider.onValueChanged.AddListener(sound.Music_Change);
        sound.SE_Slider.onValueChanged.AddListener(sound.SE_Change);
        var iap = Make<Purchaser>("IAP");
        iap.Thanks_Obj = Make<_100_GameIAP>("Thanks_Obj", null, false);
        Bind("Thanks_Obj.Close", iap.Thanks_Obj.transform, iap.Thanks_Obj.ClosePage, "關閉");
        // The four pack buy buttons sit on the shop page but call the Purchaser; its thanks page
        // starts hidden.
        for (int i = 0; i < 4; i++) { int x = i; Bind("Shop.Buy_Pack" + x, shop.transform, () => iap.BuyNonConsumable(x), "購買"); }
        Bind("Shop.Restore", shop.transform, iap.RestorePurchases, "恢復購買");
        Make<RotateFlareHolder>("Flare");

        // The map opens each page, and each page and window closes with its own button.
        var pages = new (GameObject, string)[] { (bag, "背包"), (shop.gameObject, "商店"), (book, "五十音"), (talents, "天賦"), (value, "角色"), (star.gameObject, "星星"), (sound.gameObject, "音效") };
        // No copy is needed here, because a foreach variable is fresh in each iteration. Bag gets
        // Map.Bag under Option_Way and Bag.Close under itself.
        foreach (var (page, label) in pages)
        {
            Bind("Map." + page.name, game.BT.Option_Way.transform, () => page.SetActive(true), label);
            Bind(page.name + ".Close", page.transform, () => page.SetActive(false), "關閉");
        }
        Bind("Interpretation_Black.Close", game.Interpretation_Black.transform, () => game.Interpretation_Black.SetActive(false), "關閉");
    }
}

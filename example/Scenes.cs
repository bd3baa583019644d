// Unity's part for the game's two scenes: each builder makes the objects, adds the game's real
// components and sets their public fields as the scene files would. No game rule lives here.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    static readonly Type[] Blank = { typeof(GameObject), typeof(Text), typeof(Image), typeof(Button), typeof(Slider), typeof(Animator), typeof(AudioSource), typeof(SpriteRenderer) };

    public static void Register()
    {
        SceneManager.Register("Home", Home);
        SceneManager.Register("01", Battle);
    }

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
        Fill(component, blanks ?? go.transform);
        return component;
    }

    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component => Add<T>(Obj(name, parent, active));

    static void Fill(Component component, Transform parent)
    {
        foreach (var field in component.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
        {
            if (field.IsDefined(typeof(HideInInspector), false)) continue;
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

    static _04_MusicControl Music(GameObject go) => Add<_04_MusicControl>(go);

    static void Home()
    {
        var home = Obj("Home").AddComponent<_Home_MapMve>();
        home.MusicControl = Music(Obj("Music"));
        home.Start_Btn = Obj("Start_Btn", home.transform, false);
        home.Start_Btn.AddComponent<Button>().onClick.AddListener(home.Home_Loading);
        Label("Start_Btn.Text", home.Start_Btn.transform, "開始遊戲");
        home.Diff_Obj = Obj("Diff_Obj", home.transform, false);
        Label("Diff_Obj.Text", home.Diff_Obj.transform, "選擇難易度：1 簡易模式、2 困難模式、3 噩夢模式");
        Fill(home, home.transform);
    }

    static void Battle()
    {
        var control = Obj("GameControl");
        var game = control.AddComponent<GameControl>();
        var music = Music(control);
        control.AddComponent<_99_Language>();
        Add<_13_ManaTime>(control);
        Add<_05_MapControl>(control);
        game.Interpretation_Black = Obj("Interpretation_Black", null, false);
        var window = game.Interpretation_Black.transform;
        game.Commentary_Title = Label("Commentary_Title", window, "");
        game.Commentary_Text = Label("Commentary_Text", window, "");
        game.Commentary_Annotation = Label("Commentary_Annotation", window, "");
        Fill(game, window);
        game.Gold_Text.transform.SetParent(control.transform);
        game.BT = Obj("BattelControl").AddComponent<_07_BattelControl>();
        var bt = game.BT;
        bt.Over_Lv = 30;
        var admob = Obj("Admob");
        bt.m_AdmobBar = admob.AddComponent<AdmobBar>();
        bt.m_AdmobGet = admob.AddComponent<AdmobGet>();
        bt.m_AdmobI = admob.AddComponent<AdmobInterstitial>();
        bt.GrayChange = Make<m_GrayChange>("GrayChange");
        bt.MonsterParent = Obj("MonsterParent");
        bt.Hide = Obj("Hide", null, false);
        bt.Option_Way = Obj("Option_Way");
        Label("Option_Way.Text", bt.Option_Way.transform, "GameControl.Fight_Go：0 普通、1 Boss、2 練習");
        bt.SpeedBar_Player = Obj("SpeedBar_Player", bt.Hide.transform);
        bt.SpeedBar_Player.AddComponent<Image>();
        bt.Option_1 = Obj("Option_1", bt.Hide.transform, false);
        Label("Option_1.Text", bt.Option_1.transform, "Option_1_Select：1 技能、2 道具、3 換人、4 逃跑");
        bt.Option_4 = Obj("Option_4", bt.Hide.transform, false);
        Label("Option_4.Text", bt.Option_4.transform, "Option_Change：0 亞莉亞、1 萊諾、2 夏佐、3 女王蜂");
        bt.Wait_Text = Obj("Wait_Text", bt.Hide.transform, false);
        Label("Wait_Text.Text", bt.Wait_Text.transform, "等待中...");
        bt.Lose_Declaration = Make<isLose>("Lose_Declaration", null, false).gameObject;
        bt.Lose_Correct = Label("Lose_Correct", bt.Lose_Declaration.transform, "");
        bt.m_BattelNote = Make<isBattelNote>("BattelNote");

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
            bt.Topic.isTest_Option[i] = Add<_09_AnsEnter>(answer);
        }
        Fill(bt.Topic, topic.transform);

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
        Fill(settlement, win.transform);
        Label("Re_Obj.Text", settlement.Re_Obj.transform, "繼續：_07_BattelControl.Exit_Battel true");
        bt.Win_Obj = win;

        var skills = Obj("Option_2", bt.Hide.transform, false);
        var selection = skills.AddComponent<isSkill_Selection>();
        selection.BattelControl = bt;
        for (int i = 0; i < 4; i++) selection.Skill_Option[i] = Make<_12_SkillSilence>("Skill_Option" + (i + 1), skills.transform);
        bt.Option_2 = skills;

        var drinks = Obj("Option_3", bt.Hide.transform, false);
        for (int i = 0; i < 8; i++)
        {
            var drink = Obj("Water" + (i + 4), drinks.transform);
            drink.AddComponent<Button>();
            Obj("Water" + (i + 4) + ".Text", drink.transform).AddComponent<Text>();
        }
        Add<isWater>(drinks).BattelControl = bt;
        bt.Option_3 = drinks;

        var party = Obj("Player_ALL");
        var all = party.AddComponent<isPlayer_All>();
        all.Skill_Character = Make<isSkill_Character>("Skill_Character");
        var computer = party.AddComponent<isValue_Computer>();
        string[] names = { "亞莉亞", "萊諾", "夏佐", "女王蜂" };
        Type[] jobs = { typeof(isMagician), typeof(isWarrior), typeof(isArcher), typeof(isPlayQueen) };
        for (int i = 0; i < 4; i++)
        {
            var hero = Obj("Player" + (i + 1), party.transform);
            Obj("DamegeSE", hero.transform, false).AddComponent<Text>();
            hero.AddComponent<Animator>();
            var player = hero.AddComponent<Player>();
            player.Number_Player = i + 1;
            player.Name_Player = names[i];
            player.Value_Computer = computer;
            Fill(hero.AddComponent(jobs[i]), hero.transform);
            all.Player_Hero[i] = player;
        }
        Fill(all, bt.Option_4.transform);
        all.Change_Btn[3].interactable = false;
        bt.m_Player = all;
        Fill(bt, bt.Hide.transform);
        for (int i = 0; i < 5; i++)
        {
            bt.P_Buff_Txt[i].transform.SetParent(bt.P_Buff_Img[i].transform);
            bt.M_Buff_Txt[i].transform.SetParent(bt.M_Buff_Img[i].transform);
        }

        var distribution = Obj("MonsterDistribution").AddComponent<isMonsterDistribution>();
        distribution.Normal_Monster = new[]
        {
            Monster<isSnowWolf>("Monster_001", "雪狼", 1, 11, 150, 9, 4, 18, 5, 60),
            Monster<isSoul>("Monster_002", "亡魂", 11, 21, 320, 14, 8, 20, 6, 120),
            Monster<isSnowWolf>("Monster_003", "冰原狼王", 21, 31, 700, 24, 20, 26, 12, 200),
        };
        distribution.Monster_017 = Monster<isSoul>("Monster_017", "木頭人", 1, 31, 80, 5, 0, 14, 0, 20);
        var boss = Monster<isYukihime>("Boss", "舞雪姬", 1, 31, 400, 7, 10, 18, 8, 300);
        boss.isMainBoss = 1;
        boss.isMVP = true;
        for (int lv = 101; lv <= 133; lv++) if (lv != 130) Resources.Register("Boss/" + lv, boss.gameObject);
        bt.MonsterDistribution = distribution;

        Pages(game);
    }

    /// <summary>A monster prefab, kept inactive: the battle works on a fresh clone.</summary>
    static Monster Monster<T>(string name, string title, int appear, int noAppear, int hp, int str, int def, int agi, int luk, int gold) where T : Component
    {
        var go = Obj(name, null, false);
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
        Add<T>(go);
        monster.Treasure = go.AddComponent<isTreasure>();
        monster.Treasure.Gold = gold;
        monster.Treasure.Water_Max = 3;
        monster.Treasure.Prop_Max = 5;
        return monster;
    }

    static void Pages(GameControl game)
    {
        var bag = Obj("Bag", null, false);
        var bagPage = bag.AddComponent<isBag_Page>();
        bagPage.GameControl = game;
        bagPage.m_BagOpen_Post = Make<isBagOpen>("BagOpen", bag.transform, false);
        for (int i = 0; i < 17; i++)
        {
            var prop = Obj("Bag_Prop" + (i + 1), bag.transform);
            Obj("Bag_Prop" + (i + 1) + ".Icon", prop.transform).AddComponent<Image>();
            Obj("Bag_Prop" + (i + 1) + ".Count", prop.transform).AddComponent<Text>();
            bagPage.Prop[i] = prop.AddComponent<isBag_Prop>();
        }
        Fill(bagPage, bag.transform);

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
            if (item.price_Money_2 == 0) item.price_Text02 = null;
            item.price_Text01.text = item.price_Text_1 + " " + item.price_Money_1;
            if (item.price_Text02 != null) item.price_Text02.text = item.price_Text_2 + " " + item.price_Money_2;
            Label("Commodity" + i + ".Name", item.transform, item.CommoditName);
            int slot = i;
            item.Buy_Btn.onClick.AddListener(() => shop.isBuy(slot));
            shop.Commodity[i] = item;
        }
        Fill(shop, shop.transform);

        var book = Obj("Japan_Page", null, false);
        book.AddComponent<GoJyuOn>();
        game.BT.Topic.GetComponent<_10_QuestionBank>().isGoJyuOn = book.GetComponent<GoJyuOn>();
        var japan = book.AddComponent<isJapan_Page>();
        japan.Evolution = Make<isJapan_Evolution>("Evolution", book.transform, false);
        for (int i = 0; i < 5; i++)
        {
            var card = Obj("Word" + i, book.transform);
            foreach (var part in new[] { "Hiragana", "Katakana", "Roma" }) Obj("Word" + i + "." + part, card.transform).AddComponent<Text>();
            Obj("Word" + i + ".Evolution_Btn", card.transform).AddComponent<Button>();
            japan.Word[i] = card.AddComponent<isJapan_Word>();
        }
        Fill(japan, book.transform);

        var talents = Obj("Success_Page", null, false);
        string[][] inner = { new[] { "逃跑 Lv", "成功率 ", "%" }, new[] { "普攻 Lv", "附加機率 ", "%" }, new[] { "藥水 Lv", "回復 +", "%" }, new[] { "技能 Lv", "傷害 +", "%" },
            new[] { "天賦5 Lv", "效果 ", "" }, new[] { "天賦6 Lv", "效果 ", "" }, new[] { "天賦7 Lv", "效果 ", "" }, new[] { "距離 Lv", "加成 +", "%" } };
        for (int i = 0; i < 8; i++)
        {
            var talent = Obj("Talent" + (i + 1), talents.transform);
            Obj("Talent" + (i + 1) + ".Icon", talent.transform).AddComponent<Button>();
            Obj("Talent" + (i + 1) + ".Text", talent.transform).AddComponent<Text>();
            var upgrade = Obj("Talent" + (i + 1) + ".Upgrade_Btn", talent.transform).AddComponent<Button>();
            var achievement = talent.AddComponent<isSuccess_Achievement>();
            achievement.Upgrade_Btn = upgrade;
            achievement.Add = i == 0 ? 9 : i == 1 ? 7 : i == 2 ? 4 : i == 7 ? 2 : 1;
            achievement.Inner_text = inner[i];
            Fill(achievement, talent.transform);
        }
        Add<isSuccess_Page>(talents).MusicControl = game.GetComponent<_04_MusicControl>();

        var value = Obj("Value_Page", null, false);
        value.AddComponent<Animator>();
        value.AddComponent<isValue_Computer>();
        Add<isValue_Page>(value).GameControl = game;

        Make<isStar>("Star_Page", null, false);
        Make<System_Music>("System_Music", null, false);
        var iap = Make<Purchaser>("IAP");
        iap.Thanks_Obj = Make<_100_GameIAP>("Thanks_Obj", null, false);
        Make<RotateFlareHolder>("Flare");
    }
}

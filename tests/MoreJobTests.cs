/*
 * Tests of battle outcomes, menus, shop, purchases, bag, kana book, talents, stats and settings,
 * driven by the Play helpers and the Engine frame loop. Each test builds its state with Fight or
 * Scene01, sometimes seeding PlayerPrefs or calling Buy in the setup lambda. It then calls the
 * page and component methods directly and reads the results back from PlayerPrefs (through Pref)
 * and from UI text. Quizzed and Win are shared setups: the first plays one answered quiz turn
 * against a monster with huge HP, and the second finishes a battle and samples state each frame.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MoreJobTests
{
    [Fact]
    public void Monster_turns_hit_the_party_swap_heroes_hit_thrice_and_resume_the_boss()
    {
        var bt = Fight(0);
        var party = bt.m_Player;
        Assert.Equal("雪狼", bt.m_Monster.Name_Monster);
        int hp = party.HP;
        while (!Diary(bt).Contains("普通攻擊")) Pass(bt);
        Assert.True(party.HP < hp);
        Assert.True(bt.m_NextAttack.interactable);
        for (int gaze = 0; gaze < 3; gaze++)
        {
            int before = party.isFight_Hero.Number_Player;
            // Each loop resets party HP and shield so the party survives until the aura skill
            // fires. Heroes then cycle 1, 2, 3, 1, which before % 3 + 1 gives: 3 % 3 + 1 = 1.
            while (!Diary(bt).Contains("狼族氣場")) { party.HP = party.isFight_Hero.HP; party.GodShield = 9; Pass(bt); }
            Assert.Equal(before % 3 + 1, party.isFight_Hero.Number_Player);
            Assert.Equal(party.isFight_Hero.Name_Player, bt.PlayerName.text);
            bt.m_BattelNote.NullDiary();
        }

        bt = Fight(0, 1, () => PlayerPrefs.SetInt("Lv", 11));
        Assert.Equal("亡魂", bt.m_Monster.Name_Monster);
        hp = bt.m_Player.HP;
        while (!Diary(bt).Contains("亡魂對你施展")) Pass(bt);
        // One hit is the monster's Str reduced by the fighter's Defensive share, rounded up. Str
        // 20 with Defensive 0.25 gives 15, so a triple hit loses at least 45.
        int hit = Mathf.CeilToInt(bt.m_Monster.Str * (1 - bt.m_Player.isFight_Hero.Defensive));
        Assert.True(hp - bt.m_Player.HP >= 3 * hit);

        bt = Fight(1, 1, () => PlayerPrefs.SetInt("BossHP", 60));
        // A saved BossHP of 60 resumes the boss at 60% of MaxHP, rounded up, so MaxHP 1001 gives
        // 601 (from 600.6).
        Assert.Equal(Mathf.CeilToInt(bt.m_Monster.MaxHP * (60 * 0.01f)), bt.m_Monster.HP);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void A_red_potion_chosen_as_the_options_show_heals_is_used_up_and_the_next_turn_comes()
    {
        var bt = Scene01();
        Get<GameControl>().Fight_Go(2);
        Until(() => bt.Option_1.activeSelf);
        bt.m_Player.HP = 20;
        bt.Option_1_Select(2);
        Get<isWater>().Drinking(4);
        Until(() => Diary(bt).Contains("紅色藥水"));
        Assert.Equal(9, Pref("Prop_4"));
        Assert.True(bt.m_Player.HP > 20);
        // The diary's heal amount must equal the HP actually gained over 20.
        Assert.Contains("恢復<color=#FF0000FF>" + (bt.m_Player.HP - 20) + "</color>", Diary(bt));
        Turn(bt);
    }

    [Fact]
    public void Switching_offers_the_other_heroes_and_changes_the_fighter()
    {
        var bt = Fight(2);
        var party = bt.m_Player;
        int now = party.isFight_Hero.Number_Player - 1;
        bt.Option_1_Select(3);
        // Only the three base heroes other than the current fighter can be chosen. The fourth
        // button stays off until Buy(0).
        Assert.Equal(Enumerable.Range(0, 4).Select(x => x != now && x < 3), party.Change_Btn.Select(b => b.interactable));
        // The next hero wraps within the first three, so index 2 goes to 0.
        int next = (now + 1) % 3;
        bt.Option_Change(next);
        Turn(bt);
        Assert.Same(party.Player_Hero[next], party.isFight_Hero);
        Assert.Equal(party.Player_Hero[next].Name_Player, bt.PlayerName.text);
        Buy(0);
        bt.Option_1_Select(3);
        Assert.True(party.Change_Btn[3].interactable);
    }

    [Fact]
    public void Practice_always_escapes_back_to_the_menu_and_a_failed_flee_hands_the_turn_over()
    {
        var bt = Fight(2);
        bt.Option_1_Select(4);
        Until(() => bt.Option_Way.activeSelf);
        // The monster is destroyed on escape, and the stub's == treats a destroyed object as null.
        Assert.True(bt.m_Monster == null);
        var menu = Get<GameControl>().OOO_anim;
        Engine.Run(0.5f);
        Assert.True(menu.GetBool("IN"));
        Get<GameControl>().Fight_Go(0);
        Assert.False(menu.GetBool("IN"));

        // A normal battle may fail to flee, unlike practice, which always escapes.
        bt = Fight(0, 2);
        bt.Option_1_Select(4);
        Until(() => Diary(bt) == "逃跑失敗了！");
        Assert.Equal("120%", bt.Speed_Effectiveness.text);
        Assert.True(bt.Player_Turn < 500 && !bt.GameOver);
        Until(() => bt.Monster_Turn >= 500);
    }

    /// <summary>A normal battle whose first turn is a skill's quiz answered as given.</summary>
    static _07_BattelControl Quizzed(System.Func<int, bool> right)
    {
        var bt = Fight(0);
        // The chained assignment sets HP and MaxHP both to 100000 so the quiz turn cannot end the
        // fight.
        bt.m_Monster.MaxHP = bt.m_Monster.HP = 100000;
        bt.Option_1_Select(1);
        bt.Option_2_Select(2);
        Answer(bt, right);
        Turn(bt);
        return bt;
    }

    /// <summary>A last blow; each frame until the continue button shows, watch runs.</summary>
    static void Win(_07_BattelControl bt, System.Action watch = null)
    {
        // One HP left makes the next basic attack the finishing blow.
        bt.m_Monster.HP = 1;
        bt.Option_1_Select(1);
        bt.Option_2_Select(0);
        Until(() => { watch?.Invoke(); return bt.Win_Obj.GetComponent<isSettlement>().Re_Obj.activeSelf; });
    }

    [Fact]
    public void Winning_tallies_saves_the_rolled_loot_and_lights_the_stars()
    {
        var bt = Quizzed(q => q != 0);
        // Range(2, 16) covers Prop_2 through Prop_17, indexed n - 2.
        var before = Enumerable.Range(2, 16).Select(n => Pref("Prop_" + n)).ToArray();
        var end = bt.Win_Obj.GetComponent<isSettlement>();
        int gold = 0;
        // The last Gold read while Porp_1 is still blank is the baseline for the amount the panel
        // shows.
        Win(bt, () => { if (end.Porp_1.text == "") gold = Pref("Gold"); });
        Assert.Equal((3, "答對 <color=#5BFF45FF>3</color> 題"), (Pref("Correct"), end.OOO.text));
        Assert.Equal("金幣 " + (Pref("Gold") - gold) + " 枚", end.Gold.text);
        var gained = Enumerable.Range(2, 16).Select(n => Pref("Prop_" + n) - before[n - 2]).Where(d => d != 0).ToArray();
        // Exactly two item counts change, and Porp_1 and Porp_2 report them in index order.
        Assert.Equal(2, gained.Length);
        Assert.StartsWith("獲得 " + gained[0] + " 瓶", end.Porp_1.text);
        Assert.StartsWith("獲得 " + gained[1] + " 個", end.Porp_2.text);
        // A win at Star 0 raises it to 1 and lights only the first star button.
        Assert.Equal(1, Pref("Star"));
        Assert.Equal(new[] { true, false, false }, end.Star_Btn.Select(b => b.interactable));

        bt = Fight(1, 1, () => PlayerPrefs.SetInt("Star", 2));
        Win(bt);
        // Winning at Star 2 moves Lv from 1 to 2 and resets Star to 0.
        Assert.Equal((2, 0), (Pref("Lv"), Pref("Star")));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Losing_grays_counts_the_answers_and_remembers_the_boss()
    {
        // The quiz's first two questions are right, which gives the 2 counted in Correct and in
        // Lose_Correct.
        var bt = Quizzed(q => q < 2);
        bt.m_Player.HP = 1;
        Pass(bt, false);
        Until(() => bt.Lose_Declaration.activeSelf);
        Assert.Equal(1f, bt.GrayChange.grayScaleAmount, 3);
        Assert.Equal(2, Pref("Correct"));
        Assert.Equal("3.本次戰鬥共答對 2 題！", bt.Lose_Correct.text);

        // A boss left at 72.3% of MaxHP is kept as 73, while one left at 30% is kept as 50.
        foreach (var (share, kept) in new[] { (0.723f, 73), (0.3f, 50) })
        {
            bt = Fight(1);
            bt.m_Monster.HP = (int)(bt.m_Monster.MaxHP * share);
            bt.m_Player.HP = 1;
            Pass(bt, false);
            Until(() => bt.Lose_Declaration.activeSelf);
            bt.Exit_Battel(false);
            Assert.Equal(kept, Pref("BossHP"));
        }
    }

    [Fact]
    public void The_bag_shows_counts_opens_adventure_bags_and_mana_and_explains()
    {
        Scene01(1, () => Buy(1));
        int gold = Pref("Gold");
        Engine.Run(30);
        // With Buy(1) in setup, gold has grown by exactly one after Engine.Run(30), and the header
        // text matches.
        Assert.Equal((gold + 1, "" + (gold + 1)), (Pref("Gold"), Get<GameControl>().Gold_Text.text));
        Open<isShop>().isBuy(3);
        var bag = Open<isBag_Page>();
        Assert.Equal("3", bag.Prop[1].transform.GetChild(1).GetComponent<Text>().text);
        // Index 0 holds Gold and index n - 1 holds Prop_n, so gained lines up with the item
        // numbers.
        var before = Enumerable.Range(1, 17).Select(n => n == 1 ? Pref("Gold") : Pref("Prop_" + n)).ToArray();
        bag.Display_Value(2);
        Assert.True(Get<GameControl>().Interpretation_Black.activeSelf);
        Assert.Equal("道具說明", Get<GameControl>().Commentary_Title.text);
        bag.Open_Bag();
        var gained = Enumerable.Range(1, 17).Select(n => (n == 1 ? Pref("Gold") : Pref("Prop_" + n)) - before[n - 1]).ToArray();
        Assert.InRange(gained[0], 299, 999);
        Assert.Equal(-1, gained[1]);
        // Skip(5).Take(6) covers Prop_6 to Prop_11, where exactly one rises by 5. Skip(11) covers
        // Prop_12 to Prop_17, where exactly one rises by 10. Index 1 shows one Prop_2 bag used.
        Assert.Equal(new[] { 5 }, gained.Skip(5).Take(6).Where(d => d != 0));
        Assert.Equal(new[] { 10 }, gained.Skip(11).Where(d => d != 0));
        bag.Display_Value(7);
        bag.Open_Bag();
        // Opening Prop_7 sets mana to 200, uses the item and closes the bag panel.
        Assert.Equal((200, 0, false), (Get<_13_ManaTime>().m_Mana, Pref("Prop_7"), bag.Bag_Open.activeSelf));
    }

    [Fact]
    public void The_shop_sells_and_disables_what_cannot_be_paid()
    {
        Scene01();
        var shop = Open<isShop>();
        // Item 6 cannot be afforded with the starting gold.
        Assert.False(shop.Commodity[6].Buy_Btn.interactable);
        shop.isBuy(0);
        // Item 0 costs 50 (1000 to 950) and adds one red potion (10 to 11).
        Assert.Equal((950, 11), (Pref("Gold"), Pref("Prop_4")));
        Assert.Equal("購買成功，紅色藥水擁有<color=#4DFF55FF>11</color>個!", shop.Buy_OK_Text.text);
        shop.isBuy(4);
        // After buying item 4, gold no longer covers it, but item 0 is still affordable.
        Assert.False(shop.Commodity[4].Buy_Btn.interactable);
        Assert.True(shop.Commodity[0].Buy_Btn.interactable);
    }

    [Fact]
    public void Purchases_grant_nothing_unpaid_and_what_a_test_approves()
    {
        Scene01();
        var log = new StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(log);
        var iap = Get<Purchaser>();
        iap.BuyNonConsumable(0);
        iap.RestorePurchases();
        System.Console.SetOut(console);
        Assert.Contains("購買失敗: 'forestvip'", log.ToString());
        Assert.Contains("Not supported on this platform", log.ToString());
        // Unpaid store calls only print messages and grant nothing.
        Assert.Equal((0, 0), (Pref("VIP"), Pref("Prop_2")));
        Buy(2);
        var thanks = Get<_100_GameIAP>();
        Assert.Equal((15, "獲得 <color=#76FFAAFF>冒險背包</color> 15 個"), (Pref("Prop_2"), thanks.PromptText.text));
        Buy(0);
        // Buy(0) stores VIP as 999.
        Assert.Equal(999, Pref("VIP"));
        thanks.ClosePage();
        // Closing the thanks page leads back to an object named Home.
        Until(() => Engine.Objects.Any(o => o.name == "Home"), 5);
    }

    [Fact]
    public void The_kana_book_shows_rows_pages_voice_and_origins()
    {
        Scene01();
        var book = Open<isJapan_Page>();
        string Card(int x, int part) => book.Word[x].transform.GetChild(part).GetComponent<Text>().text;
        Assert.Equal(("あ", "ア", "[a]"), (Card(0, 0), Card(0, 1), Card(0, 2)));
        book.ReWord(12);
        Assert.Equal(("だ", "[di] (唸 ji)", "[du] (唸zu)"), (Card(0, 0), Card(1, 2), Card(2, 2)));
        book.Page_Change(true);
        Assert.Equal(("2 / 3", "濁音共 25 個字"), (book.Page_Text.text, book.Several_words.text));
        book.PlayVoice(1);
        Assert.Equal("GoJyuOn/58", Get<_04_MusicControl>().voiceCoin[2].clip.name);
        book.ReWord(0);
        book.isEvolution(1);
        Assert.True(book.Evolution.gameObject.activeSelf);
        Assert.Equal(("以 →      → <color=#FF3636FF>い</color>", "伊 →      → <color=#FF3636FF>イ</color>"), (book.Evolution.Hiragana.text, book.Evolution.Katakana.text));
    }

    [Fact]
    public void Talents_cost_answer_points_and_stop_at_ten()
    {
        Scene01(1, () => { PlayerPrefs.SetInt("Correct", 100); PlayerPrefs.SetInt("Talent2_Lv", 10); });
        var page = Open<isSuccess_Page>();
        isSuccess_Achievement Talent(int n) => page.transform.GetChild(n - 1).GetComponent<isSuccess_Achievement>();
        Assert.Equal("55", Talent(1).Upgrade_Money.text);
        page.isUpgrade(1);
        // One upgrade costs 55 (100 to 45) and raises Talent1 from level 1 to 2.
        Assert.Equal((45, 2, "點數 45"), (Pref("Correct"), Pref("Talent1_Lv"), page.Correct.text));
        Assert.False(Talent(1).Upgrade_Btn.interactable);
        // Talent 2, already at 10, hides its button, so ten is the cap.
        Assert.False(Talent(2).Upgrade_Btn.gameObject.activeSelf);
    }

    [Fact]
    public void Hero_stats_take_points_for_stones_but_not_for_hero_four()
    {
        Scene01();
        var page = Open<isValue_Page>();
        page.UpgradeAbility(1);
        // One point raises Player1_ATK from 8 to 9, and 17 stones remain, as shown.
        Assert.Equal((9, 17, "剩餘    17"), (Pref("Player1_ATK"), Pref("Prop_17"), page.Remaining.text));
        page.Exchange(-1);
        // Exchange(-1) moves to a hero whose stats take no points, so every add button is off.
        Assert.All(page.AddBtn, b => Assert.False(b.interactable));
        Assert.EndsWith("無法配點</size>", page.Character_Value[1].text);
        page.Display_Value(1);
        Assert.Equal(Get<_99_Language>().Skill_4_Description[0], Get<GameControl>().Commentary_Text.text);
    }

    [Fact]
    public void Stars_mana_and_sound_settings()
    {
        Scene01(1, () => PlayerPrefs.SetInt("Star", 3));
        var star = Open<isStar>();
        Assert.All(star.StarBtn, b => Assert.True(b.interactable));
        Assert.True(star.BossBtn_SE.activeSelf);
        var mana = Get<_13_ManaTime>();
        mana.ManaAdd();
        Engine.Run(3);
        Assert.Equal("<color=#FFC427FF>197</color>", mana.Mana_Text.text);
        var sound = Open<System_Music>();
        sound.Music_Slider.value = 0.6f;
        sound.Music_Change();
        // The slider value 0.6 gives volume 0.3 and is saved unscaled as Music_Value.
        Assert.Equal(0.3f, Get<_04_MusicControl>().voiceCoin[0].volume, 3);
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("Music_Value"), 3);
        Buy(0);
        Engine.LoadScene("01");
        Engine.Frame();
        // After Buy(0) and a reload, the mana text shows a fixed label instead of a count.
        Assert.Equal("<color=#FFC427FF>放題</color>", Get<_13_ManaTime>().Mana_Text.text);
    }
}

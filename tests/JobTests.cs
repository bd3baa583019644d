/*
 * Tests that drive the game through the Engine frame loop and the static Play helpers, then check
 * PlayerPrefs values, UI text and battle state. Each test starts by loading a scene or calling
 * Fight or Scene01, some with a setup lambda. It moves time forward with Engine.Run or Until, acts
 * through component methods or named clicks, and many end by asserting that Engine.Errors is
 * empty. PlayerPrefs is one in-memory store shared by every test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class JobTests
{
    [Fact]
    public void Home_saves_the_first_values_and_a_difficulty_then_starts()
    {
        // The store would otherwise keep values from earlier tests, so it is cleared to let Home
        // write its starting values.
        PlayerPrefs.DeleteAll();
        Engine.LoadScene("Home");
        Engine.Run(3);
        Assert.Equal((1000, 1, 8, 8, 7, 10), (PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("Lv"), PlayerPrefs.GetInt("Player1_ATK"),
            PlayerPrefs.GetInt("Player2_DEF"), PlayerPrefs.GetInt("Player3_AGI"), PlayerPrefs.GetInt("Prop_4")));
        var home = Get<_Home_MapMve>();
        Assert.True(home.Diff_Obj.activeSelf);
        Assert.False(home.Start_Btn.activeSelf);
        home.Diff_Choose(2);
        Assert.Equal(2, PlayerPrefs.GetInt("DifficultLV"));
        Assert.Equal("困難模式", home.Diff_Text.text);
        // The click goes through Program.Click by object name, as a player would. Until then
        // waits, with 5 as its limit, for GameControl to exist in the next scene.
        Program.Click("Start_Btn");
        Until(() => GameObject.Find("GameControl") != null, 5);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void A_practice_battle_brings_its_monster_and_opens_the_first_options()
    {
        var bt = Fight(2);
        Assert.Equal("Monster_017(Clone)", bt.m_Monster.name);
        Assert.Matches("^<color=#F29355FF>.+的</color>木頭人$", bt.MonsterName.text);
        Assert.True(bt.Player_Turn >= 500 && bt.Monster_Turn > 0);
        Assert.Equal(GameControl.MonsterType.Exercise, Get<GameControl>().isMonsterType);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void The_quiz_moves_the_damage_percent_and_counts_the_answers_then_the_skill_hits()
    {
        var bt = Fight(0);
        int hp = bt.m_Monster.HP;
        bt.Option_1_Select(1);
        bt.Option_2_Select(2);
        var board = bt.Topic.Scoreboard;
        int start = board.New_Atk;
        var expected = start;
        for (int q = 0; q < 4; q++)
        {
            Until(() => bt.Topic.isStart);
            // One frame runs after the question starts, and isTime is read just before answering,
            // so the expected score uses the same remaining time.
            Engine.Run(1);
            float left = bt.Topic.isTime;
            // Only the second question (q == 1) is answered wrong, which gives the (3, 1) tally
            // checked after the loop.
            bool right = q != 1;
            // A right answer adds 5 plus the remaining time rounded up, and a wrong one subtracts
            // half of it rounded up. With 3.2 left, a right answer gives +9 and a wrong one gives
            // -2, since 1.6 rounds up to 2.
            expected += right ? 5 + Mathf.CeilToInt(left) : -Mathf.CeilToInt(left * 0.5f);
            // A wrong answer takes the next of the three buttons after the right one, so code 2
            // wraps to 0.
            int button = right ? bt.Topic.isCode : (bt.Topic.isCode + 1) % 3;
            bt.Topic.isTest_Option[button].isInput();
            Assert.Equal(expected, board.New_Atk);
        }
        Assert.Equal((3, 1), (board.Correct_Answer, board.Wrong_Answer));
        Until(() => bt.m_Monster.HP < hp, 10);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Each_hero_attacks_and_the_warrior_has_four_actions()
    {
        var bt = Fight(2, 1, () => Buy(0));
        // HP is raised so that four attacks in a row cannot end the battle.
        bt.m_Monster.HP = 100000;
        bt.m_Monster.MaxHP = 100000;
        string[] names = { "亞莉亞", "萊諾", "夏佐", "女王蜂" };
        for (int x = 0; x < 4; x++)
        {
            Switch(bt, x);
            int hp = bt.m_Monster.HP;
            bt.Option_1_Select(1);
            bt.Option_2_Select(0);
            Until(() => Diary(bt).StartsWith(names[x]));
            Assert.True(bt.m_Monster.HP < hp);
            Turn(bt);
        }
        Switch(bt, 1);
        var party = bt.m_Player;
        var warrior = party.isFight_Hero;
        party.HP = 60;
        bt.Option_1_Select(1);
        bt.Option_2_Select(1);
        Until(() => Diary(bt).Contains("狂暴之心"));
        Assert.True(party.HP > 60 && party.Fight && party.LowDef);
        // The skill sets speed to 20% over the computed base, rounded up, so a base of 11 gives 14
        // (13.2 rounded up).
        Assert.Equal(Mathf.CeilToInt(bt.m_Player.Player_Hero[1].Value_Computer.isPlayerSpeed(2, warrior.Agi) * 1.2f), warrior.Speed);
        Turn(bt);
        int before = bt.m_Monster.HP;
        // A shield is set first so the later assertion shows that this skill strips it to 0.
        bt.m_Monster.GodShield = 3;
        bt.Option_1_Select(1);
        bt.Option_2_Select(2);
        Answer(bt, q => true);
        Until(() => Diary(bt).Contains("狂擊之劍"));
        Assert.True(bt.m_Monster.HP < before);
        Assert.Equal(0, bt.m_Monster.GodShield);
        Turn(bt);
        bt.Option_1_Select(1);
        bt.Option_2_Select(3);
        Answer(bt, q => true);
        Until(() => Diary(bt).Contains("狂怒之焰"));
        Assert.Contains(bt.Speed_Effectiveness.text, new[] { "80%", "95%", "110%", "125%" });
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void The_start_plays_by_the_scene_controls_and_refuses_what_a_player_cannot_use()
    {
        var bt = Scene01();
        // Runs scene commands while Console.Out is redirected, then restores it. The returned text
        // holds what the commands printed, and refusals are the lines starting with "!".
        string Type(params string[] lines)
        {
            var log = new StringWriter();
            var console = System.Console.Out;
            System.Console.SetOut(log);
            foreach (var line in lines) Program.Command(line.Split(' '));
            System.Console.SetOut(console);
            return log.ToString();
        }
        Assert.Contains("GameControl.voiceCoin2 ♪ GoJyuOn/7, volume 1", Type("click Map.Japan_Page", "click Japan_Page.Row1", "click Word1", "screen", "click Japan_Page.Close"));
        Type("click Map.System_Music", "slide System_Music.Music_Slider 0.4", "click System_Music.Close");
        // The slider value 0.4 gives a volume of 0.2 on voiceCoin[0], half the slider value.
        Assert.Equal(0.2f, Get<_04_MusicControl>().voiceCoin[0].volume, 3);
        Assert.Equal(new[] { "! no interactable button Fight1", "! no interactable button Star_Page.BossBtn_SE" }, Type("click Fight1", "click Map.Star_Page",
            "click Star_Page.BossBtn_SE", "click Star_Page.Close").Split('\n').Where(l => l.StartsWith("!")));
        Type("click Fight0");
        Turn(bt);
        // Mid-battle, the bag and the third hero's switch are refused, while the drink path
        // through Option_1 and Water4 goes on and uses a red potion.
        string refused = Type("click Map.Bag", "click Option_1.Change", "click Player_ALL.Change_Btn3", "click Option_4.Back", "click Option_1.Drink", "click Water4");
        Assert.Equal(new[] { "! no interactable button Map.Bag", "! no interactable button Player_ALL.Change_Btn3" }, refused.Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Where(l => l.StartsWith("!")));
        Until(() => Diary(bt).Contains("紅色藥水"));
        // Prop_4 drops from its starting 10 to 9.
        Assert.Equal(9, Pref("Prop_4"));
        // A fresh scene with Star at 3 unlocks the boss button that was refused earlier.
        bt = Scene01(1, () => PlayerPrefs.SetInt("Star", 3));
        Assert.DoesNotContain("! no", Type("click Map.Star_Page", "click Star_Page.BossBtn_SE"));
        Until(() => bt.MonsterName.text.EndsWith("舞雪姬"));
    }
}

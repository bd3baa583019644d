/*
 * Checks the game's battle rules by driving real scene objects through the play helpers: the hero
 * stat formulas, damage and healing on both sides, the distance bonus on the monster's speed bar,
 * the boss's skill choice, yoon distractors in the question bank, and the queen's guard skill.
 * Most tests build a fight, change its fields directly, then wait on conditions with Until or
 * advance time with Engine.Run before asserting.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests
{
    [Fact]
    public void The_five_hero_formulas_give_the_comments_examples()
    {
        var computer = new GameObject("Computer").AddComponent<isValue_Computer>();
        Assert.Equal(90, computer.isPlayerHP(1, 10, 4, 2));
        Assert.Equal(34, computer.isPlayerATK(1, 10, 3, 5));
        Assert.Equal(13.04f, computer.isPlayerDEF(1, 20, 0), 2);
        Assert.Equal(14f, computer.isPlayerCRI(4, 10, 10), 3);
        Assert.Equal(40, computer.isPlayerSpeed(2, 10));
        // The same stats with 5 as the first argument give 0 rather than a positive HP.
        Assert.Equal(0, computer.isPlayerHP(5, 10, 4, 2));
    }

    [Fact]
    public void Damage_on_both_sides_crits_breaks_shields_heals_and_ends_the_battle_once()
    {
        var bt = Fight(0);
        var party = bt.m_Player;
        var hero = party.isFight_Hero;
        // Measures one hit as the HP before it minus the HP after it, so healing shows as a
        // negative number.
        int Hit(System.Action hit, System.Func<int> hp) { int before = hp(); hit(); return before - hp(); }
        Assert.Equal(Mathf.CeilToInt(30 * (1 - hero.Defensive)), Hit(() => party.Damage(null, 30, false), () => party.HP));
        party.HP = hero.HP;
        // A critical hit doubles the base before defence: 30 is taken as 60.
        Assert.Equal(Mathf.CeilToInt(60 * (1 - hero.Defensive)), Hit(() => party.Damage(null, 30, true), () => party.HP));
        party.HP = hero.HP;
        party.LowDef = true;
        // With LowDef set, the reduction uses Defensive_Half instead of Defensive.
        Assert.Equal(Mathf.CeilToInt(40 * (1 - hero.Defensive_Half)), Hit(() => party.Damage(null, 40, false), () => party.HP));
        party.GodShield = 2;
        // GodShield halves the damage left after defence.
        Assert.Equal(Mathf.CeilToInt(40 * (1 - hero.Defensive_Half) * 0.5f), Hit(() => party.Damage(null, 40, false), () => party.HP));
        // Negative damage heals, and the asserts expect HP to stop at the hero's full HP.
        party.Damage(null, -1000, false);
        Assert.Equal(hero.HP, party.HP);

        var monster = bt.m_Monster;
        float guard = monster.Def * 0.06f, half = monster.Def * 0.5f * 0.06f;
        // The monster's reduction is guard/(4+guard) with guard = Def*0.06. If Def were 10, guard
        // is 0.6 and the reduction is about 0.13, so a crit of 40 (80 in all) costs
        // CeilToInt(69.6) = 70.
        Assert.Equal(Mathf.CeilToInt(80 * (1 - guard / (4 + guard))), Hit(() => monster.Damage(null, 40, true), () => monster.HP));
        monster.LowDef = true;
        monster.GodShield = 1;
        Assert.Equal(Mathf.CeilToInt(40 * (1 - half / (4 + half)) * 0.5f), Hit(() => monster.Damage(null, 40, false), () => monster.HP));
        monster.Damage(null, -1000, false);
        Assert.Equal(monster.MaxHP, monster.HP);

        bt.Topic.Scoreboard.Correct_Answer = 2;
        // Two lethal hits in a row; the stored count is expected to be 2 once the settlement
        // screen shows.
        monster.Damage(null, 100000, false);
        monster.Damage(null, 100000, false);
        Until(() => bt.Win_Obj.GetComponent<isSettlement>().Re_Obj.activeSelf);
        Assert.Equal(2, Pref("Correct"));

        bt = Fight(0);
        bt.Topic.Scoreboard.Correct_Answer = 2;
        bt.m_Player.Damage(null, 100000, false);
        bt.m_Player.Damage(null, 100000, false);
        Until(() => bt.Lose_Declaration.activeSelf);
        Engine.Run(3);
        Assert.Equal(2, Pref("Correct"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Each_hero_gets_the_distance_bonus_in_its_own_range_of_the_monster_bar()
    {
        var bt = Fight(2, 1, () => Buy(0));
        bt.m_Monster.MaxHP = bt.m_Monster.HP = 100000;
        // Row x holds hero x's monster bar positions. For example, hero 1 is inside its range at
        // 100 and outside at 0.
        float[][] inside = { new[] { 0f }, new[] { 100f }, new[] { -100f }, new[] { 100f } };
        float[][] outside = { new[] { 100f }, new[] { 0f }, new[] { 0f }, new[] { -100f } };
        for (int x = 0; x < 4; x++)
        {
            foreach (var (bar, locked) in new[] { (inside[x][0], true), (outside[x][0], false) })
            {
                bt.m_Player.HP = bt.m_Player.isFight_Hero.HP;
                bt.Option_1_Select(3);
                bt.Option_Change(x);
                Until(() => bt.Full_Goal && bt.Player_Turn >= 500);
                bt.SpeedBar_Monster.transform.localPosition = new Vector3(bar, 7.5f, 0);
                Turn(bt);
                Engine.Run(0.3f);
                // The lock marker and the DistanceAdvantage flag must both be on inside the range
                // and both off outside it.
                Assert.Equal((locked, locked), (bt.Locking.activeSelf, bt.DistanceAdvantage));
            }
        }
        Pass(bt, false);
        Until(() => bt.Full_Goal && bt.Player_Turn >= 500);
        bt.SpeedBar_Monster.transform.localPosition = new Vector3(100, 7.5f, 0);
        Turn(bt);
        Engine.Run(0.3f);
        bt.Option_1_Select(1);
        bt.Option_2_Select(2);
        Assert.Equal(25 + 1 + 30 + 2, bt.Topic.Scoreboard.New_Atk);
    }

    [Fact]
    public void The_boss_uses_her_other_skills_too()
    {
        var bt = Fight(1);
        var anim = bt.m_Monster.Anim;
        // Hero HP is reset and the turn is passed whenever the game ends, so the fight runs until
        // the boss shows a state other than "Atk", with 120 as the limit.
        Until(() =>
        {
            if (bt.Option_1.activeSelf && bt.GameOver)
            {
                bt.m_Player.HP = bt.m_Player.isFight_Hero.HP;
                Pass(bt, false);
            }
            return anim.state != null && anim.state != "Atk";
        }, 120);
    }

    [Fact]
    public void The_first_yoon_takes_its_distractors_from_its_own_block()
    {
        var bt = Scene01();
        bt.Topic.gameObject.SetActive(true);
        var bank = bt.Topic.GetComponent<_10_QuestionBank>();
        var yoon = bank.isGoJyuOn.Hiragana.Skip(71).Concat(bank.isGoJyuOn.Katakana.Skip(71)).ToArray();
        // Reseeds until the asked answer's index is 71, the first entry in the yoon slices.
        for (int seed = 0; bank.isAns != 71; seed++)
        {
            Random.InitState(seed);
            bank.TopicBasis(1, 1, 104);
        }
        Assert.All(bt.Topic.isTest_Option, option => Assert.Contains(option.AnsEnter_Text.text, yoon));
    }

    [Fact]
    public void The_queens_guard_hits_harder_as_the_monster_nears_and_her_speed_is_her_own()
    {
        var bt = Fight(2, 1, () => Buy(0));
        bt.m_Monster.MaxHP = bt.m_Monster.HP = 100000;
        Switch(bt, 3);
        int[] lost = new int[2];
        for (int near = 0; near < 2; near++)
        {
            bt.m_Player.HP = bt.m_Player.isFight_Hero.HP;
            int hp = bt.m_Monster.HP;
            // The first pass sets Monster_Turn to 0 and the second sets it to 450, so the monster
            // is nearer on the second pass.
            bt.Monster_Turn = near * 450;
            // The same seed on both passes means only the distance differs.
            Random.InitState(9);
            bt.GameOver = false;
            bt.Option_2_SkillAttack(1, 1);
            Until(() => Diary(bt).Contains("蜂后禁衛軍") && !bt.Full_Goal);
            lost[near] = hp - bt.m_Monster.HP;
            var queen = bt.m_Player.isFight_Hero;
            // The queen's speed must be her own formula speed times 0.9, rounded up.
            Assert.Equal(Mathf.CeilToInt(queen.Value_Computer.isPlayerSpeed(4, queen.Agi) * 0.9f), queen.Speed);
            bt.m_BattelNote.NullDiary();
            Turn(bt);
        }
        Assert.True(lost[1] > lost[0]);
    }
}

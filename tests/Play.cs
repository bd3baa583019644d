using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the scenes the start builds, as a player would.</summary>
static class Play
{
    static Play() => Scenes.Register();

    public static T Get<T>() => Engine.Objects.SelectMany(o => o.GetComponents<T>()).First();

    /// <summary>Runs frames until done, failing after the given seconds of game time.</summary>
    public static void Until(Func<bool> done, float seconds = 60)
    {
        for (float t = 0; !done(); t += Engine.FrameTime)
        {
            Assert.True(t < seconds, "timed out " + string.Join("\n", Engine.Errors));
            Engine.Frame();
        }
    }

    /// <summary>
    /// A fresh start of the app (its statics empty) on a new save: the home screen's first start, then
    /// scene "01" with its first frame run; setup comes after that.
    /// </summary>
    public static _07_BattelControl Scene01(int seed = 1, Action setup = null)
    {
        foreach (var name in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(Purchaser).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PlayerPrefs.DeleteAll();
        Engine.Errors.Clear();
        UnityEngine.Random.InitState(seed);
        Engine.LoadScene("Home");
        Engine.LoadScene("01");
        Engine.Frame();
        setup?.Invoke();
        return Get<_07_BattelControl>();
    }

    /// <summary>The fight entry, then on to the player's first turn.</summary>
    public static _07_BattelControl Fight(int type, int seed = 1, Action setup = null)
    {
        var bt = Scene01(seed, setup);
        Get<GameControl>().Fight_Go(type);
        Turn(bt);
        return bt;
    }

    public static void Turn(_07_BattelControl bt) => Until(() => bt.Option_1.activeSelf && bt.GameOver);

    /// <summary>A purchase the test itself approves on the stand-in store.</summary>
    public static void Buy(int pack)
    {
        StandInStore.ApproveNextPurchase = true;
        Get<Purchaser>().BuyNonConsumable(pack);
    }

    /// <summary>Option 3 and the switch button: hero index x fights from the next turn on.</summary>
    public static void Switch(_07_BattelControl bt, int x)
    {
        bt.Option_1_Select(3);
        bt.Option_Change(x);
        Turn(bt);
    }

    /// <summary>Uses up the player's turn by switching to the same hero, and waits for the next.</summary>
    public static void Pass(_07_BattelControl bt, bool wait = true)
    {
        bt.Option_1_Select(3);
        bt.Option_Change(bt.m_Player.isFight_Hero.Number_Player - 1);
        if (wait) Turn(bt);
    }

    public static T Open<T>() where T : Component
    {
        var page = Get<T>();
        page.gameObject.SetActive(true);
        return page;
    }

    public static int Pref(string key) => PlayerPrefs.GetInt(key);

    /// <summary>Answers the four questions of a skill, right or wrong.</summary>
    public static void Answer(_07_BattelControl bt, Func<int, bool> right)
    {
        var topic = bt.Topic;
        for (int q = 0; q < 4; q++)
        {
            Until(() => topic.isStart);
            int button = right(q) ? topic.isCode : (topic.isCode + 1) % 3;
            topic.isTest_Option[button].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Engine.Frame();
        }
    }

    public static string Diary(_07_BattelControl bt) => bt.m_BattelNote.Battel_Diary[0].text;
}

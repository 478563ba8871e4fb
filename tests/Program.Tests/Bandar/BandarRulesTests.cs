using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules the Bandar rounds rest on: the stake a stake page lets the player bet, and the hands
/// whose point a seat shows as a picture of its own.
/// </summary>
public class BandarRulesTests
{
    static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    static string Stake(object page, long typed)
    {
        page.GetType().GetMethod("InputNumPageOk").Invoke(page, new object[] { typed });
        return Field<Text>(page, "curStakes").text;
    }

    /// <summary>
    /// A typed stake is held between the room's minimum and the lower of the player's money and
    /// the room's maximum; plus and minus step by a 200th of that limit, plus stopping at the
    /// room's maximum and minus at its minimum.
    /// </summary>
    [Theory]
    [InlineData(typeof(UIBandarStakesPage))]
    [InlineData(typeof(UIBandarQStakesPage))]
    [InlineData(typeof(UIBandarADQStakesPage))]
    [InlineData(typeof(UIBandarSaKongStakesPage))]
    public void A_stake_page_keeps_the_stake_within_the_room_and_the_players_money(Type type)
    {
        EngineLoop.Reset();
        new GameObject("Boot").AddComponent<Boot>();
        new GameObject("ButtonHoom");
        MonoBehaviour page = BandarTable.Build(type, 1, "1000/Image", "50000/Image");
        type.GetMethod("OpenStakes").Invoke(page, new object[] { 1000, 100000, 20000L, 9 });
        Frames.Run(2);
        Assert.Equal(20000L.GetThousandsSeparator(), Stake(page, 500000));
        Assert.Equal(1000L.GetThousandsSeparator(), Stake(page, 10));

        type.GetMethod("OpenStakes").Invoke(page, new object[] { 1000, 5000, 20000L, 9 });
        Stake(page, 4990);
        Field<Button>(page, "mAddBtn").onClick.Invoke();
        Assert.Equal(5000L.GetThousandsSeparator(), Field<Text>(page, "curStakes").text);
        Stake(page, 1010);
        Field<Button>(page, "mSubBtn").onClick.Invoke();
        Assert.Equal(1000L.GetThousandsSeparator(), Field<Text>(page, "curStakes").text);
        EngineLoop.Reset();
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>The rules the slots' scroll scripts compute from a spin's result.</summary>
public class SlotRulesTests
{
    /// <summary>
    /// Cash Cove pays ways, not lines: a way's cells light one row per reel, every row it won on
    /// each reel taken with every row of the others, reel by reel from the first.
    /// </summary>
    [Fact]
    public void A_cash_cove_way_lights_each_pick_of_one_winning_row_per_reel()
    {
        object scroll = RuntimeHelpers.GetUninitializedObject(SlotClient.Class("Game18.UIGame18ScrollWhirlScp"));
        Func<int[][], List<List<int>>> flick = rows => (List<List<int>>)SlotClient.Call(scroll, "GetFlickPstArray", new object[]
        {
            rows.SelectMany((ys, x) => ys.Select(y => new CashCoveProto.SymbolInfo { Symbol = "1", posX = x, posY = y })).ToArray(),
        });

        Assert.Equal(new[] { "1,0,2" }, flick(new[] { new[] { 1 }, new[] { 0 }, new[] { 2 } }).Select(p => string.Join(",", p)));
        Assert.Equal(new[] { "1,0,1,2", "1,0,1,0", "1,2,1,2", "1,2,1,0" }.OrderBy(p => p),
            flick(new[] { new[] { 1 }, new[] { 0, 2 }, new[] { 1 }, new[] { 2, 0 } }).Select(p => string.Join(",", p)).OrderBy(p => p));
        Assert.Equal(27, flick(Enumerable.Repeat(new[] { 0, 1, 2 }, 3).ToArray()).Select(p => string.Join(",", p)).Distinct().Count());
    }

    /// <summary>
    /// Super Dragon's reels draw each dragon id from its own art (1 blue, 2 gray, 3 red; 0 and
    /// any other id blank, as is a frame beyond the art), and its strip wraps around at either end.
    /// </summary>
    [Fact]
    public void Super_dragon_reels_map_ids_to_their_dragons_and_wrap_their_strip()
    {
        object reel = RuntimeHelpers.GetUninitializedObject(SlotClient.Class("Game19.UIGame19ScrollReal"));
        SlotClient.Set(reel, "m_DragonSptBlue", SlotClient.Sprites("blue0", "blue1"));
        SlotClient.Set(reel, "m_DragonSptGray", SlotClient.Sprites("gray0", "gray1"));
        SlotClient.Set(reel, "m_DragonSptRed", SlotClient.Sprites("red0", "red1"));
        Func<int, int, string> art = (id, frame) => ((Tuple<Sprite, int>)SlotClient.Call(reel, "GetDragonSpt", id, frame)).Item1?.name;

        Assert.Equal(new[] { "blue1", "gray0", "red1" }, new[] { art(1, 1), art(2, 0), art(3, 1) });
        Assert.Equal(new string[] { null, null, null, null }, new[] { art(0, 0), art(4, 0), art(1, 2), art(2, -1) });
        Func<int, int> wrap = index => (int)SlotClient.Call(reel, "CheckAndGetAvailableData", index, 0, 45);
        Assert.Equal(new[] { 44, 0, 20, 44, 1 }, new[] { wrap(-1), wrap(0), wrap(20), wrap(44), wrap(46) });
    }

    /// <summary>
    /// Birds Party's board is the server's cells laid out column by column (each column as tall
    /// as its highest cell), the third level's columns turned one to the left with the cells it
    /// removes moved to match; symbols collected beyond a level's total raise the level.
    /// </summary>
    [Fact]
    public void Birds_party_lays_out_its_board_and_its_removals_by_level()
    {
        object root = RuntimeHelpers.GetUninitializedObject(SlotClient.Class("Game21.UIGame21Root"));
        SlotClient.Set(root, "_curGameStatus", BirdsPartyProto.enGameState.enGameState_In_CommonGame);
        Func<int, BirdsPartyProto.SymbolInfo[]> board = side => Enumerable.Range(0, side * side).Reverse()
            .Select(i => new BirdsPartyProto.SymbolInfo { posx = i % side, posy = i / side, symbol = 10 * (i % side) + i / side + 1 }).ToArray();

        SlotClient.Set(root, "_curGameLevel", 1);
        int[][] cells = (int[][])SlotClient.Call(root, "TransformServerDataToLocalAboutTotal", new object[] { board(4) });
        Assert.Equal(new[] { 1, 2, 3, 4 }, cells[0]);
        Assert.Equal(new[] { 31, 32, 33, 34 }, cells[3]);

        SlotClient.Set(root, "_curGameLevel", 3);
        cells = (int[][])SlotClient.Call(root, "TransformServerDataToLocalAboutTotal", new object[] { board(6) });
        Assert.Equal(new[] { 11, 51, 1 }, new[] { cells[0][0], cells[4][0], cells[5][0] });
        BirdsPartyProto.SymbolInfo[] removed = { new BirdsPartyProto.SymbolInfo { posx = 0, posy = 2, symbol = 3 }, new BirdsPartyProto.SymbolInfo { posx = 4, posy = 1, symbol = 42 } };
        SlotClient.Call(root, "CheckForDelData", new object[] { new[] { new BirdsPartyProto.DelSymbolList { allPoint = removed } } });
        Assert.All(removed, cell => Assert.Equal(cell.symbol, cells[cell.posx][cell.posy]));

        Func<int, int, int, string> level = (start, count, total) =>
        {
            object[] args = { start, count, total };
            SlotClient.Call(root, "CheckLevelInAvailiableRange", args);
            return args[0] + "/" + args[1];
        };
        Assert.Equal(new[] { "3/5", "2/10", "1/3" }, new[] { level(1, 25, 10), level(2, 10, 10), level(0, 3, 10) });
    }
}

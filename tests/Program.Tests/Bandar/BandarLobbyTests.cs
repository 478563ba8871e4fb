using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using command = ClientProto.command;

public class BandarLobbyTests
{
    // Each Bandar game's room page asks for its rooms and shows a row for each table of the reply
    // (its rooms named as the page reads them), the portrait search narrows the rows; a DaDu row's
    // tap enters its table (cmd 31).
    [Fact]
    public void EachRoomPageListsItsTablesAndARowEntersItsTable()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("fay");
            Component dadu = null;
            foreach (var (page, gameId) in new[] { (typeof(UIRoomBanderDaDuPage), "8"), (typeof(UIRoomBanderQPage), "9"), (typeof(UIRoomBanderADQPage), "10"), (typeof(UIRoomBanderSaKongPage), "11") })
            {
                Component room = LobbyWorld.Page(page.Name, "mGameID", gameId, "mRoomTapArray", Tabs(page, "mRoomTapArray"), "mRoomTapArray_v", Tabs(page, "mRoomTapArray_v"));
                // The lobby opens the page in the frame that shows it, so its first count query names the game.
                // Each row's background is drawn by an image, its sprite picked from two.
                dadu = dadu ?? room;
                foreach (Component item in ((Array)LobbyWorld.Get(room, "mItemCache")).Cast<Component>().Concat(((Array)LobbyWorld.Get(room, "mItemCache_v")).Cast<Component>()))
                {
                    item.gameObject.AddComponent<Image>();
                    item.GetType().GetField("btnList", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(item, new[] { Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero), Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero) });
                }
                // Each sort button shows its order by two children, the second with its arrows.
                foreach (FieldInfo sort in page.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(field => field.Name.Contains("SortButton")))
                {
                    foreach (string child in new[] { "Unsorted", "Sorted", "Sorted/IconArrowUp", "Sorted/IconArrowDown" })
                    {
                        new GameObject(child.Substring(child.LastIndexOf('/') + 1)).transform.SetParent(((Component)sort.GetValue(room)).transform.Find(child.Split('/')[0]) ?? ((Component)sort.GetValue(room)).transform);
                    }
                }
                LobbyWorld.Call(room, "OpenRoomPage", gameId);
                string[] tables = world.Server.World.Games.Get(gameId).RoomIds;
                Func<IEnumerable<string>> rows = () => ((Array)LobbyWorld.Get(room, "mItemCache")).Cast<Component>().Where(item => item.gameObject.activeSelf).Select(item => item.gameObject.name).OrderBy(name => name);
                Assert.True(Frames.Until(() => rows().SequenceEqual(tables.OrderBy(name => name))));
                // A number typed in the portrait layout's search field keeps the rooms whose number ends with it.
                ((InputField)LobbyWorld.Get(room, "mSearchInputField_v")).text = "2";
                Assert.True(Frames.Until(() => rows().SequenceEqual(tables.Where(name => name.EndsWith("2")).OrderBy(name => name))));
            }
            Component row = ((Array)LobbyWorld.Get(dadu, "mItemCache")).Cast<Component>().First(item => item.gameObject.name == "BD02");
            var enter = world.Await((int)command.CMD_ROOM_ENTER, () => ((Button)LobbyWorld.Get(row, "mPlayItemButton")).onClick.Invoke());
            Assert.Equal("8", (string)enter["body"]["gameid"]);
            Assert.Equal("BD02", (string)enter["body"]["roomid"]);
        }
    }

    // A quick-seat search asks the server to seat the player and holds both layouts' search
    // buttons for a second; turned to portrait meanwhile, both come back.
    [Theory]
    [InlineData(typeof(UIBdQSeatPage), "9")]
    [InlineData(typeof(UIBdADQSeatPage), "10")]
    [InlineData(typeof(UIBdSKSeatPage), "11")]
    public void A_quick_seat_search_gives_back_both_layouts_search_after_a_turn(Type page, string gameId)
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("gus");
            world.Server.World.Accounts["gus"].Balance = 0;
            // The landscape layout is shown while the table button's y scale is 1.
            GameObject tableButton = new GameObject("TableButton");
            Component seat = LobbyWorld.Page(page.Name);
            LobbyWorld.Call(seat, "OpenQuickSeatPage", gameId);
            Button search = (Button)LobbyWorld.Get(seat, "mSearchBtn");
            Button search_v = (Button)LobbyWorld.Get(seat, "mSearchBtn_v");
            search.onClick.Invoke();
            Assert.False(search.enabled || search_v.enabled);
            tableButton.transform.localScale = new Vector3(1, 0, 1);
            Assert.True(Frames.Until(() => world.Sent((int)command.CMD_AUTO_SITDOWN).Any(sit => (string)sit["body"]["gameid"] == gameId)));
            Frames.Run(90);
            Assert.True(search.enabled && search_v.enabled);
        }
    }

    /// <summary>A page's tab bar: the tabs as its field holds them (buttons or transforms).</summary>
    static Array Tabs(Type page, string field)
    {
        Type tab = page.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).FieldType.GetElementType();
        return (Array)typeof(LobbyWorld).GetMethod("Tabs").MakeGenericMethod(tab).Invoke(null, new object[] { 4, new string[0] });
    }
}

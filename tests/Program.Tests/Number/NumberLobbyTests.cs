using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NumberLobbyTests
{
    // Each number game's lobby page asks for its rooms and shows its tables from the reply; the
    // roulette page's home button leaves the number games' lobby (cmd 91), which the server allows
    // while the player is in no room; a page shown again still enters its tables.
    [Fact]
    public void EachLobbyPageListsItsTablesAndTheLobbyIsLeft()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("fay");
            UIRoomCasinoRoulettePage roulette = LobbyWorld.Page<UIRoomCasinoRoulettePage>();
            roulette.OpenRoomPage("7");
            UIRoomOGLKPage oglok = LobbyWorld.Page<UIRoomOGLKPage>();
            UIRoomSICBOPage sicbo = LobbyWorld.Page<UIRoomSICBOPage>();
            Assert.True(Frames.Until(() => ((Component)LobbyWorld.Get(roulette, "mTable24Item")).gameObject.activeSelf
                && ((GameObject)LobbyWorld.Get(oglok, "mOklgTableRoot")).activeSelf && ((GameObject)LobbyWorld.Get(sicbo, "mOklgTableRoot")).activeSelf));
            object leave = LobbyWorld.Event(GlobalEventDef.EVENT_CMD_LEAVE_ROULETTE_GAME7, () => ((Button)LobbyWorld.Get(roulette, "mHomeBtn")).onClick.Invoke());
            Assert.True(((EventArgs_LeaveRoulette)leave).mLeaveLobby.isOk);

            // The OGLOK and SICBO pages, hidden and shown again as the lobby switches pages, still
            // enter a table from their first table button.
            foreach ((MonoBehaviour page, string gameId) in new (MonoBehaviour, string)[] { (oglok, "12"), (sicbo, "13") })
            {
                page.gameObject.SetActive(false);
                page.gameObject.SetActive(true);
                Assert.True(Frames.Until(() => ((GameObject)LobbyWorld.Get(page, "mOklgTableRoot")).activeSelf));
                var enter = world.Await((int)ClientProto.command.CMD_ROOM_ENTER, () => ((Button)LobbyWorld.Get(page, "mTable1Btn")).onClick.Invoke());
                Assert.Equal(gameId, (string)enter["body"]["gameid"]);
            }
        }
    }
}

using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using command = ClientProto.command;

public class StoreTests
{
    static void Click(object page, string button)
    {
        ((Button)LobbyWorld.Get(page, button)).onClick.Invoke();
    }

    // The store offers the billing stand-in's products; the buy prompt names the item's chips.
    // Without payment an item's confirmed buy sends nothing; a paid purchase (set by the test)
    // sends its receipt, the server adds the chips, and its answer sets the balance and, once
    // its box is closed, reaches the store page.
    [Fact]
    public void PurchasesAreUnpaidAndTheServersAddChipsAnswerReachesThePage()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("sue");
            GlobalEventNotify.GetInstance(); // the lobby page, which opens the store, has made the event hub
            UIStorePageItem prefab = LobbyWorld.Page<UIStorePageItem>();
            foreach (string part in new[] { "m_ChipsValueText", "m_ChipsMoneyText", "m_CurrencyCodeText", "m_ChipsShowImage", "m_BuyButton" })
            {
                ((Component)LobbyWorld.Get(prefab, part)).transform.SetParent(prefab.transform);
            }
            UIStorePage store = LobbyWorld.Page<UIStorePage>("m_ProductItemPrefab", prefab.gameObject, "m_ChipsImageSprites", new Sprite[1]);
            Assert.True(Frames.Until(() => UIStorePage.m_Controller != null));
            UIStorePageItem item = ((GameObject)LobbyWorld.Get(store, "m_ProductContent")).transform.GetChild(0).GetComponent<UIStorePageItem>();

            UIMessageBoxPage box = LobbyWorld.Box();
            Click(item, "m_BuyButton");
            Assert.Equal("Do you want to buy 100,000 chips ?", ((Text)LobbyWorld.Get(box, "mContentText")).text);
            Click(box, "mOkButton");
            Assert.True(Frames.Until(() => !(bool)LobbyWorld.Get(store, "m_PurchaseInProgress")));
            Assert.Empty(world.Sent((int)command.CMD_ADD_CHIPS));

            StandardPurchasingModule.TestPurchaseSucceeds = true;
            try
            {
                LobbyWorld.Box(); // the prompt's OK closes the lowest box; the top one shows the answer
                box = LobbyWorld.Box();
                Click(item, "m_BuyButton");
                var request = world.Await((int)command.CMD_ADD_CHIPS, () => Click(box, "mOkButton"));
                Assert.Equal(UIStorePage.m_Controller.products.all[0].definition.id, (string)request["productId"]);
                Assert.NotEmpty((string)request["receipt"]);
            }
            finally
            {
                StandardPurchasingModule.TestPurchaseSucceeds = false;
            }

            Assert.True(Frames.Until(() => ((Text)LobbyWorld.Get(box, "mContentText")).text == "Purchase 100,000 success."));
            Assert.Equal(200000, world.Server.World.Accounts["sue"].Balance);
            Assert.Equal(200000, LoginManager.GetInstance().GetAccountBaseInfo().coin);
            HandleMessageBoxDelegate handlers = box.mCallback;
            Click(box, "mSingleOkButton");
            Assert.NotSame(handlers, box.mCallback);
            LobbyWorld.Event(GlobalEventDef.EVENT_CMD_CHANGE_HEAD_CHIPS, () => Click(box, "mSingleOkButton"));
        }
    }
}

using UnityEngine.UI;
using Xunit;
using command = ClientProto.command;

public class BankTests
{
    static UIBankPageForVertical BankPage()
    {
        UIBankPageForVertical page = LobbyWorld.Page<UIBankPageForVertical>("m_BankTapArrayH", LobbyWorld.Tabs<Button>(3), "m_BankTapArrayV", LobbyWorld.Tabs<Button>(3));
        page.gameObject.AddComponent<UIWhirlScp>();
        return page;
    }

    static void Set(object page, string field, string text)
    {
        object f = LobbyWorld.Get(page, field);
        if (f is InputField) ((InputField)f).text = text; else ((Text)f).text = text;
    }

    // Opening the bank without an account asks the player to register one from the bank-name
    // list; once registered, a deposit and a withdrawal change the balance on the server.
    [Fact]
    public void RegisteringAnAccountThenDepositingAndWithdrawing()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("pam");
            world.Server.World.BankRule = "";
            UIBankPageForVertical page = BankPage();
            page.OpenBankPage(false);
            Assert.True(Frames.Until(() => LobbyWorld.Get(page, "_bankNameAndLengthInfo") != null));
            var banks = (ClientProto.bankNameLengthInfo[])LobbyWorld.Get(page, "_bankNameAndLengthInfo");

            ((UIDropDown)LobbyWorld.Get(page, "m_InsertBankNameH")).mCurText.text = banks[0].bankName;
            Set(page, "m_InsertAccountNameH", "Pam Lee");
            Set(page, "m_InsertAccountNumberH", new string('1', banks[0].accNumberLength));
            LobbyWorld.Call(page, "HandleInsertBankSubmitEvent");
            Assert.True(Frames.Until(() => world.Server.World.Accounts["pam"].Banks.Count == 1));

            Set(page, "m_DepositAmountH", "20,000");
            LobbyWorld.Call(page, "HandleDepositSubmitEvent");
            Assert.True(Frames.Until(() => world.Server.World.Accounts["pam"].Balance == 120000));

            world.Await((int)command.CMD_QUERY_BANK, () => LobbyWorld.Call(page, "HandleBankTapEvent", ((Button[])LobbyWorld.Get(page, "m_BankTapArrayH"))[1].gameObject, null));
            Assert.True(Frames.Until(() => LobbyWorld.Get(page, "mQueryWithdrawCache") != null));
            Set(page, "m_WithdrawAmountH", "30000");
            LobbyWorld.Call(page, "HandleWithdrawSubmitEvent");
            Assert.True(Frames.Until(() => world.Server.World.Accounts["pam"].Balance == 90000));
        }
    }

    // The bank's rules show first and their Yes asks for the deposit details; the records page
    // lists the day's deposit, and a click on the day asks for that day's win/lose log.
    [Fact]
    public void TheRulesShowFirstAndTheRecordsListTheDays()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("quin");
            world.Server.World.Change(world.Server.World.Accounts["quin"], 5000, "deposit");
            UIBankPageForVertical bank = BankPage();
            bank.OpenBankPage(false);
            Assert.True(Frames.Until(() => ((Text)LobbyWorld.Get(bank, "m_AnnounceValueTextH")).text == world.Server.World.BankRule));
            world.Await((int)command.CMD_QUERY_BANK, () => ((Button)LobbyWorld.Get(bank, "m_AnnounceYesButtonH")).onClick.Invoke());

            UnityEngine.GameObject row = new UnityEngine.GameObject("row");
            System.Type wlClick = typeof(UIBankRecordPage).Assembly.GetType("UIBankRecordPageWlClick");
            foreach (string cell in new[] { "deposit", "withdraw", "time", "winlose" })
            {
                UnityEngine.GameObject go = LobbyWorld.Add<Text>(cell).gameObject;
                go.transform.SetParent(row.transform);
                if (cell == "time" || cell == "winlose") typeof(UnityEngine.GameObject).GetMethod("AddComponent", System.Type.EmptyTypes).MakeGenericMethod(wlClick).Invoke(go, null);
                if (cell == "time") LobbyWorld.Add<Image>().transform.SetParent(go.transform);
            }
            UIBankRecordPage records = LobbyWorld.Page<UIBankRecordPage>("mTransItemTemplate", row, "mBottleTotal", LobbyWorld.Tabs<Image>(1, "deposit", "withdraw", "winlose")[0].gameObject);
            LobbyWorld.Call(records, "OpenBankRecordPage", 0);
            UnityEngine.Transform list = ((UnityEngine.GameObject)LobbyWorld.Get(records, "mTransItemContent")).transform;
            Assert.True(Frames.Until(() => list.childCount == 1));
            Assert.Equal("5000", list.GetChild(0).Find("deposit").GetComponent<Text>().text);

            UnityEngine.Component day = list.GetChild(0).Find("time").GetComponent("UIBankRecordPageWlClick");
            var log = world.Await((int)command.CMD_QUERY_TRANS_WINLOSE, () => ((UnityEngine.EventSystems.IPointerClickHandler)day).OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null) { pointerEnter = day.gameObject }));
            Assert.Equal(System.DateTime.Today.ToString("yyyy-MM-dd"), (string)log["body"]["queryDate"]);
        }
    }
}

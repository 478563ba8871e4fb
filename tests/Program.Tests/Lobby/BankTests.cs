/*
 * Drives the lobby's bank pages against the local game server through LobbyWorld. Each test logs a
 * player in and builds a page with the children its prefab would hold. It calls the page's private
 * handlers by reflection and steps frames until the server's account or the page's state changes.
 * The tests cover registering an account, deposits and withdrawals, the rules panel, the daily
 * records with their paged win/lose log, the withdraw-only page, and input checks done before
 * anything is sent.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;
using command = ClientProto.command;

public class BankTests
{
    /// <summary>
    /// Builds the page with three tab buttons in each of its horizontal and vertical tab arrays and
    /// adds a UIWhirlScp to its object.
    /// </summary>
    static UIBankPageForVertical BankPage()
    {
        UIBankPageForVertical page = LobbyWorld.Page<UIBankPageForVertical>("m_BankTapArrayH", LobbyWorld.Tabs<Button>(3), "m_BankTapArrayV", LobbyWorld.Tabs<Button>(3));
        page.gameObject.AddComponent<UIWhirlScp>();
        return page;
    }

    /// <summary>
    /// The page's entry fields are either InputField or Text, so the text goes to whichever type
    /// the field holds.
    /// </summary>
    static void Set(object page, string field, string text)
    {
        object f = LobbyWorld.Get(page, field);
        if (f is InputField) ((InputField)f).text = text; else ((Text)f).text = text;
    }

    // Opening the bank without an account asks the player to register one from the bank-name
    // list (its options labelled while it is hidden); once registered, a deposit and a
    // withdrawal change the balance on the server.
    [Fact]
    public void RegisteringAnAccountThenDepositingAndWithdrawing()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("pam");
            // BankRule is emptied here, while the rules test keeps it and sees it shown first.
            world.Server.World.BankRule = "";
            UIBankPageForVertical page = BankPage();
            UIDropDown names = (UIDropDown)LobbyWorld.Get(page, "m_InsertBankNameH");
            // The dropdown's list is wired by hand: its item template is moved under the list root
            // and given a Text child, and the list is hidden so its options get their labels while
            // it is inactive.
            UnityEngine.GameObject list = (UnityEngine.GameObject)LobbyWorld.Get(names, "m_ListRoot");
            ((UnityEngine.GameObject)LobbyWorld.Get(names, "m_ItemTemplate")).transform.SetParent(list.transform);
            LobbyWorld.Add<Text>().transform.SetParent(list.transform.GetChild(0));
            list.SetActive(false);
            page.OpenBankPage(false);
            Assert.True(Frames.Until(() => LobbyWorld.Get(page, "_bankNameAndLengthInfo") != null));
            var banks = (ClientProto.bankNameLengthInfo[])LobbyWorld.Get(page, "_bankNameAndLengthInfo");
            // Child 0 is the template itself, so the first option made from the bank list is child
            // 1.
            Assert.Equal(banks[0].bankName, list.transform.GetChild(1).GetComponentInChildren<Text>(true).text);

            ((UIDropDown)LobbyWorld.Get(page, "m_InsertBankNameH")).mCurText.text = banks[0].bankName;
            Set(page, "m_InsertAccountNameH", "Pam Lee");
            // A number of exactly the bank's accNumberLength digits passes the length check that
            // the bad-input test trips.
            Set(page, "m_InsertAccountNumberH", new string('1', banks[0].accNumberLength));
            LobbyWorld.Call(page, "HandleInsertBankSubmitEvent");
            // Success is read on the server: one bank is registered for the account.
            Assert.True(Frames.Until(() => world.Server.World.Accounts["pam"].Banks.Count == 1));

            // The balance reaching 120000 from a start of 100000 shows that "20,000" was read as
            // 20000 despite its comma.
            Set(page, "m_DepositAmountH", "20,000");
            LobbyWorld.Call(page, "HandleDepositSubmitEvent");
            Assert.True(Frames.Until(() => world.Server.World.Accounts["pam"].Balance == 120000));

            // Opening tab 1 makes the page query the bank; Await waits for that CMD_QUERY_BANK
            // message, and the withdraw cache filled from the reply must exist before a withdrawal
            // is submitted.
            world.Await((int)command.CMD_QUERY_BANK, () => LobbyWorld.Call(page, "HandleBankTapEvent", ((Button[])LobbyWorld.Get(page, "m_BankTapArrayH"))[1].gameObject, null));
            Assert.True(Frames.Until(() => LobbyWorld.Get(page, "mQueryWithdrawCache") != null));
            Set(page, "m_WithdrawAmountH", "30000");
            LobbyWorld.Call(page, "HandleWithdrawSubmitEvent");
            // 120000 less the 30000 withdrawn leaves 90000.
            Assert.True(Frames.Until(() => world.Server.World.Accounts["pam"].Balance == 90000));
        }
    }

    // The bank's rules show first and their Yes asks for the deposit details; the records page
    // lists the day's deposit, and a click on the day shows that day's win/lose log, ten a page.
    [Fact]
    public void TheRulesShowFirstAndTheRecordsListTheDays()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("quin");
            // One 5000 deposit and fifteen bets of 100 give fifteen win/lose entries today, which
            // the log splits into pages of ten and five.
            world.Server.World.Change(world.Server.World.Accounts["quin"], 5000, "deposit");
            for (int i = 0; i < 15; i++) world.Server.World.Change(world.Server.World.Accounts["quin"], -100, "bet", "4");
            UIBankPageForVertical bank = BankPage();
            bank.OpenBankPage(false);
            // The announce panel holds the server's rule text first; its Yes button then queries
            // the bank.
            Assert.True(Frames.Until(() => ((Text)LobbyWorld.Get(bank, "m_AnnounceValueTextH")).text == world.Server.World.BankRule));
            world.Await((int)command.CMD_QUERY_BANK, () => ((Button)LobbyWorld.Get(bank, "m_AnnounceYesButtonH")).onClick.Invoke());

            // A records row is built by hand with four Text cells; the time and winlose cells get
            // the page's click component, looked up by name in the page's assembly, and the time
            // cell also gets an Image child.
            UnityEngine.GameObject row = new UnityEngine.GameObject("row");
            System.Type wlClick = typeof(UIBankRecordPage).Assembly.GetType("UIBankRecordPageWlClick");
            foreach (string cell in new[] { "deposit", "withdraw", "time", "winlose" })
            {
                UnityEngine.GameObject go = LobbyWorld.Add<Text>(cell).gameObject;
                go.transform.SetParent(row.transform);
                if (cell == "time" || cell == "winlose") typeof(UnityEngine.GameObject).GetMethod("AddComponent", System.Type.EmptyTypes).MakeGenericMethod(wlClick).Invoke(go, null);
                if (cell == "time") LobbyWorld.Add<Image>().transform.SetParent(go.transform);
            }
            // Tabs builds one button holding the ten column cells, used as the win/lose row
            // template.
            UnityEngine.GameObject wlRow = LobbyWorld.Tabs<Button>(1, "time", "periode", "table", "sit", "category", "before", "change", "after", "ref", "card")[0].gameObject;
            UIBankRecordPage records = LobbyWorld.Page<UIBankRecordPage>("mTransItemTemplate", row, "mWlItemTemplate", wlRow, "mBottleTotal", LobbyWorld.Tabs<Image>(1, "deposit", "withdraw", "winlose")[0].gameObject);
            LobbyWorld.Call(records, "OpenBankRecordPage", 0);
            UnityEngine.Transform list = ((UnityEngine.GameObject)LobbyWorld.Get(records, "mTransItemContent")).transform;
            // All the entries fall on today, so the list shows one day row holding the 5000
            // deposit.
            Assert.True(Frames.Until(() => list.childCount == 1));
            Assert.Equal("5000", list.GetChild(0).Find("deposit").GetComponent<Text>().text);

            UnityEngine.Component day = list.GetChild(0).Find("time").GetComponent("UIBankRecordPageWlClick");
            // The click is raised through IPointerClickHandler with pointerEnter set to the time
            // cell; Await returns the sent CMD_QUERY_TRANS_WINLOSE message, whose body carries
            // today's date as yyyy-MM-dd.
            var log = world.Await((int)command.CMD_QUERY_TRANS_WINLOSE, () => ((UnityEngine.EventSystems.IPointerClickHandler)day).OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null) { pointerEnter = day.gameObject }));
            Assert.Equal(System.DateTime.Today.ToString("yyyy-MM-dd"), (string)log["body"]["queryDate"]);
            UnityEngine.Transform wl = ((UnityEngine.GameObject)LobbyWorld.Get(records, "mWlItemContent")).transform;
            // Fifteen entries at ten a page: page one holds 10 rows and shows 1/2, and the next
            // button brings page two with the other 5.
            Assert.True(Frames.Until(() => wl.childCount == 10));
            Assert.EndsWith("1/2", ((Text)LobbyWorld.Get(records, "pageShowText")).text);
            ((Button)LobbyWorld.Get(records, "nextBtn")).onClick.Invoke();
            Assert.True(Frames.Until(() => wl.childCount == 5));
        }
    }

    // The live app's bank only withdraws: its withdraw tab shows the balance, and a withdrawal
    // within it reaches the server, after which the page lists the records.
    [Fact]
    public void TheGartaroBankWithdrawsThenListsTheRecords()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("rex");
            // The bank account is put on the server directly instead of being registered through
            // the page.
            world.Server.World.Accounts["rex"].Banks.Add(new ClientProto.bankInfo { bankName = "BCA", accNumber = "12345", accName = "Rex" });
            // Fields go to Page as name/value pairs; each amount field gets a Text inside a holder
            // button, and each history template gets the holder's object with its four cells.
            object[] fields = { "mBankTapArray", LobbyWorld.Tabs<Button>(2), "mBankTapArrayV", LobbyWorld.Tabs<Button>(2) };
            foreach (string name in new[] { "mWithdrawAmount", "mWithdrawAmountV", "mHistoryItemTemplate", "mHistoryItemTemplateV" })
            {
                Button holder = LobbyWorld.Add<Button>();
                foreach (string cell in new[] { "time", "depositWithdraw", "amount", "status" })
                {
                    LobbyWorld.Add<Text>(cell).transform.SetParent(holder.transform);
                }
                fields = fields.Concat(new object[] { name, name.StartsWith("mHistory") ? (object)holder.gameObject : holder.GetComponentInChildren<Text>() }).ToArray();
            }
            UIBankGartaroPageForVertical page = LobbyWorld.Page<UIBankGartaroPageForVertical>(fields);
            page.OpenBankPage(false);
            Button[] tabs = (Button[])LobbyWorld.Get(page, "mBankTapArrayV");
            tabs[0].name = "1";
            tabs[1].name = "2";
            LobbyWorld.Call(page, "HandleBankTapEvent", tabs[0].gameObject, null);
            Assert.True(Frames.Until(() => LobbyWorld.Get(page, "mQueryWithdrawCache") != null));
            // The withdraw tab shows the starting balance of 100000 with a thousands separator.
            Assert.Equal("100,000", ((Text)LobbyWorld.Get(page, "mWithdrawBalanceV")).text);

            // 100000 less 30000 leaves 70000 on the server, and the history list then holds one
            // record.
            Set(page, "mWithdrawAmount", "30000");
            ((Button)LobbyWorld.Get(page, "mWithdrawSubmitV")).onClick.Invoke();
            Assert.True(Frames.Until(() => ((UnityEngine.GameObject)LobbyWorld.Get(page, "mHistoryItemContentV")).transform.childCount == 1));
            Assert.Equal(70000, world.Server.World.Accounts["rex"].Balance);
        }
    }

    // The bank refuses before sending an account name with a digit, an account number with a
    // letter or of another length than its bank's, and an amount that is not a number.
    [Fact]
    public void TheBankRefusesBadInputBeforeSending()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            world.LogIn("sam");
            world.Server.World.BankRule = "";
            UIBankPageForVertical page = BankPage();
            page.OpenBankPage(false);
            Assert.True(Frames.Until(() => LobbyWorld.Get(page, "_bankNameAndLengthInfo") != null));
            var bank = ((ClientProto.bankNameLengthInfo[])LobbyWorld.Get(page, "_bankNameAndLengthInfo"))[0];
            ((UIDropDown)LobbyWorld.Get(page, "m_InsertBankNameH")).mCurText.text = bank.bankName;
            // Name/number pairs: a digit in the name, a letter in the number, a number one digit
            // too long, then a valid pair; only the last pair may be sent.
            string[] entries = { "Sam 2", "1", "Sam", "12a", "Sam", new string('1', bank.accNumberLength + 1), "Sam Lee", new string('1', bank.accNumberLength) };
            // The tips page is put on the page stack under its name, so refusal messages land in
            // its content text.
            UITipsPage tips = LobbyWorld.OnStack(UGUITools.S_TIPSPAGE, LobbyWorld.Page<UITipsPage>());
            world.Await((int)command.CMD_INSERT_BANK, () =>
            {
                for (int i = 0; i < entries.Length; i += 2)
                {
                    Set(page, "m_InsertAccountNameH", entries[i]);
                    Set(page, "m_InsertAccountNumberH", entries[i + 1]);
                    LobbyWorld.Call(page, "HandleInsertBankSubmitEvent");
                }
            });
            // Exactly one insert message reaches the server, and it carries the valid name.
            Assert.Equal("Sam Lee", (string)world.Sent((int)command.CMD_INSERT_BANK).Single()["body"]["bank"]["accName"]);
            // The tips text keeps the last refusal, the length one: its language key followed by
            // the bank's name and required length.
            Assert.Equal("KEY_BANK_INSERT_BANK_ACCNUMBER_LENGTH " + bank.bankName + " " + bank.accNumberLength, ((Text)LobbyWorld.Get(tips, "mContentText")).text);

            // A non-numeric amount is refused without sending, so the single deposit message
            // checked below is the one for 15000.
            Set(page, "m_DepositAmountH", "12x");
            LobbyWorld.Call(page, "HandleDepositSubmitEvent");
            UnityEngine.PlayerPrefs.SetString("TIME_CLICL_DEPOSIT", "0");
            Set(page, "m_DepositAmountH", "15000");
            ((SpringGUI.DatePicker)LobbyWorld.Get(page, "mDepositDateH")).DateTime = new System.DateTime(2024, 12, 25);
            world.Await((int)command.CMD_DOING_BANK_DEPOSIT, () => LobbyWorld.Call(page, "HandleDepositSubmitEvent"));
            var deposit = world.Sent((int)command.CMD_DOING_BANK_DEPOSIT).Single();
            // The amount is sent as a number and the date picker's day as yyyy-MM-dd.
            Assert.Equal(15000, (long)deposit["body"]["depositAmount"]);
            Assert.Equal("2024-12-25", (string)deposit["body"]["date"]);
        }
    }
}

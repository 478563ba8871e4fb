using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MailTests
{
    // The mail page lists the inbox; reading a mail marks it read, its delete removes it, and the
    // send page's mail reaches the service account.
    [Fact]
    public void ListingReadingDeletingAndSendingMail()
    {
        using (LobbyWorld world = new LobbyWorld())
        {
            GameServer.World server = world.Server.World;
            world.LogIn("ray");
            server.SendMail(server.ServiceAccount, "ray", "Hello", "Welcome");
            // One started row component is passed as both the landscape and portrait item prefab.
            GameObject row = LobbyWorld.Page<UIMailPageItemForVertical>().gameObject;
            UIMailPageForVertical page = LobbyWorld.Page<UIMailPageForVertical>("m_MailItemPrefabH", row, "m_MailItemPrefabV", row);
            page.OpenMailPage();
            Transform inbox = ((GameObject)LobbyWorld.Get(page, "m_RootObjectH")).transform;
            Assert.True(Frames.Until(() => inbox.childCount == 1));

            UIMailPageItemForVertical item = inbox.GetChild(0).GetComponent<UIMailPageItemForVertical>();
            // The row's handler is reached by reflection; its content shows at once, but the read
            // flag changes only once frames carry the message to the server.
            LobbyWorld.Call(item, "HandleItemEvent");
            Assert.Equal("Welcome", ((Text)LobbyWorld.Get(page, "m_ReadPageContentH")).text);
            // Index 0 is the only mail sent above.
            Assert.True(Frames.Until(() => server.Mails[0].Read));

            page.HandleReadPageDeleteBtn();
            Assert.True(Frames.Until(() => server.Mails.Count == 0));

            UISendMailPage send = LobbyWorld.Page<UISendMailPage>();
            send.OpenSendMailPage("Question");
            ((InputField)LobbyWorld.Get(send, "mContentField")).text = "How do I deposit?";
            ((Button)LobbyWorld.Get(send, "mSendButton")).onClick.Invoke();
            // The sent mail is found by its sender, recipient and title.
            Assert.True(Frames.Until(() => server.Mails.Any(m => m.From == "ray" && m.To == server.ServiceAccount && m.Title == "Question")));
        }
    }
}

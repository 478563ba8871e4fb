/*
 * Checks GlobalEventNotify through a live round trip. A mail is placed on the local game server,
 * the raw unread-mail query is sent, and frames are stepped until the reply has reached the
 * subscribers.
 */
using ClientProto;
using Xunit;

public class GlobalEventNotifyTests
{
    // LobbyManager's handler of the unread-mail reply raises the event with the reply to its
    // subscribers; one that unsubscribes gets no more, while one still subscribed does.
    [Fact]
    public void LobbyManagersEventReachesItsSubscriberUntilUnsubscribed()
    {
        using (GameServer.Server server = Online.Start())
        {
            Online.LogIn(server);
            server.World.SendMail("service", "player1", "hello", "text");
            GlobalEventNotify notify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
            int calls = 0, stayed = 0;
            object received = null;
            // The first handler keeps the event args so the reply's unread count can be read; the
            // second only counts its calls.
            EventNotify handler = (id, args) => { calls++; received = args; };
            EventNotify staying = (id, args) => stayed++;
            notify.SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_MAIL_ISREAD, handler);
            notify.SubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_MAIL_ISREAD, staying);
            string query = "{\"cmd\":" + (int)command.CMD_LOBBY_QUERY_MAIL_ISREAD + "}";

            NetworkManager.Send(query);
            // Waiting on the handler that stays subscribed is what makes the later check valid,
            // that the removed one got nothing from the second reply.
            Assert.True(Frames.Until(() => stayed == 1));
            Assert.Equal(1, calls);
            // The single mail sent above gives an unread count of 1.
            Assert.Equal(1, ((EventArgs_MailIsRead)received).mMailIsRead.unreadMailCount);

            notify.UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_MAIL_ISREAD, handler);
            NetworkManager.Send(query);
            Assert.True(Frames.Until(() => stayed == 2));
            Assert.Equal(1, calls);
            // Removing the second handler leaves the singleton with none of this test's handlers.
            notify.UnSubscribeEvent(GlobalEventDef.EVENT_CMD_QUERY_MAIL_ISREAD, staying);
        }
    }
}

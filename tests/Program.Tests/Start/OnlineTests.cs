using Xunit;

public class OnlineTests
{
    [Fact]
    public void The_client_connects_and_logs_in()
    {
        using (GameServer.Server server = Online.Start())
        {
            Online.LogIn(server);
            // The trailing comma keeps cmd 10 and up from matching cmd 1.
            Assert.Contains(server.Received, m => m.Contains("\"cmd\":1,"));
        }
    }
}

/*
 * Runs AssetBundleManager's download against a local HTTP listener on a free loopback port, with
 * the persistent data path pointed at a new temp folder through an environment variable. The
 * listener thread answers the good path with three bytes and everything else with an empty 404.
 * The test steps engine frames until the finish callback fires, then checks the callback, the last
 * progress value, the stored file and the game index.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class AssetBundleManagerTests
{
    // The first address answers 404, so the bundle comes from the second; the end is reported
    // once, with the file stored and listed among the local games.
    [Fact]
    public void DownloadFallsBackToTheSecondAddressAndReportsItsEnd()
    {
        EngineLoop.Reset();
        string dataDir = Path.Combine(Path.GetTempPath(), "abm-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataDir);
        // Binding port 0 lets the system pick a free port; the probe is stopped at once so the
        // HttpListener can take that same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        // GetContext blocks between requests; once server.Stop runs in the finally block it
        // throws, and the empty catch ends this thread.
        Thread serve = new Thread(() =>
        {
            try
            {
                while (true)
                {
                    HttpListenerContext ctx = server.GetContext();
                    // Any path other than the good one, including whatever the first address
                    // yields, gets an empty body and so a 404.
                    byte[] body = ctx.Request.Url.AbsolutePath == "/good/TestGame" ? new byte[] { 1, 2, 3 } : new byte[0];
                    ctx.Response.StatusCode = body.Length > 0 ? 200 : 404;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            }
            catch (Exception)
            {
            }
        });
        // As a background thread it cannot keep the test process alive while blocked in
        // GetContext.
        serve.IsBackground = true;
        serve.Start();
        try
        {
            int finished = 0;
            bool ok = false;
            float lastProgress = 0;
            string baseUrl = "http://127.0.0.1:" + port;
            AssetBundleManager.InitlizeAssetBundle("TestGame", baseUrl + "/bad", baseUrl + "/good/",
                (bOK, strErrMsg) => { finished++; ok = bOK; }, progress => lastProgress = progress);
            // A download is in progress for the game right after the call; the same query must be
            // false once it has ended.
            Assert.True(AssetBundleManager.HaveDownLoadProgress("TestGame", null, null));

            // At most 500 steps of 0.02 s engine time, each with 10 ms of real sleep (about 5 s in
            // all), which gives the listener thread time to answer.
            for (int i = 0; i < 500 && finished == 0; i++)
            {
                EngineLoop.Step(0.02f);
                Thread.Sleep(10);
            }

            Assert.Equal(1, finished);
            Assert.True(ok);
            Assert.Equal(1f, lastProgress);
            Assert.False(AssetBundleManager.HaveDownLoadProgress("TestGame", null, null));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(dataDir, "AssetBundles", "TestGame")));
            Assert.Contains("TestGame", AssetBundleManager.GetCurAllGameIndex());
        }
        finally
        {
            server.Stop();
            // Clearing the variable and deleting the folder keep later tests off this temporary
            // data path.
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
            Directory.Delete(dataDir, true);
        }
    }
}

// A stand-in for the WebSocket wrapper that NetworkManager's WebSocketImp calls, over
// System.Net.WebSockets.ClientWebSocket. A background loop receives whole frames and queues them;
// the main thread takes them with Recv/RecvString. A failed connect, a dropped connection or a
// failed send sets error, which the caller checks each frame.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class WebSocket
{
    readonly Uri mUrl;
    readonly ConcurrentQueue<byte[]> mMessages = new ConcurrentQueue<byte[]>();
    readonly CancellationTokenSource mCancel = new CancellationTokenSource();
    ClientWebSocket mSocket;
    volatile string mError;
    volatile bool mClosed;

    public WebSocket(Uri url)
    {
        mUrl = url;
    }

    public string error
    {
        get { return mError; }
    }

    // A coroutine: yields until the socket is open or has failed; on failure error holds the reason.
    public IEnumerator Connect()
    {
        mSocket = new ClientWebSocket();
        Task connect = mSocket.ConnectAsync(mUrl, mCancel.Token);
        while (!connect.IsCompleted)
            yield return null;
        if (connect.IsFaulted || connect.IsCanceled)
        {
            mError = connect.Exception != null ? connect.Exception.GetBaseException().Message : "connect canceled";
            yield break;
        }
        Task.Run(ReceiveLoop);
    }

    async Task ReceiveLoop()
    {
        byte[] buffer = new byte[8192];
        MemoryStream frame = new MemoryStream();
        try
        {
            while (!mClosed)
            {
                WebSocketReceiveResult result = await mSocket.ReceiveAsync(new ArraySegment<byte>(buffer), mCancel.Token);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    if (!mClosed)
                        mError = "connection closed by the server";
                    return;
                }
                frame.Write(buffer, 0, result.Count);
                if (result.EndOfMessage)
                {
                    mMessages.Enqueue(frame.ToArray());
                    frame.SetLength(0);
                }
            }
        }
        catch (Exception e)
        {
            if (!mClosed)
                mError = e.GetBaseException().Message;
        }
    }

    public void Send(byte[] buffer)
    {
        SendFrame(buffer, WebSocketMessageType.Binary);
    }

    public void SendString(string str)
    {
        SendFrame(Encoding.UTF8.GetBytes(str), WebSocketMessageType.Text);
    }

    void SendFrame(byte[] data, WebSocketMessageType type)
    {
        try
        {
            mSocket.SendAsync(new ArraySegment<byte>(data), type, true, mCancel.Token).GetAwaiter().GetResult();
        }
        catch (Exception e)
        {
            mError = e.GetBaseException().Message;
        }
    }

    // The next received frame, or null when none is waiting.
    public byte[] Recv()
    {
        byte[] message;
        return mMessages.TryDequeue(out message) ? message : null;
    }

    public string RecvString()
    {
        byte[] message = Recv();
        return message == null ? null : Encoding.UTF8.GetString(message);
    }

    public void Close()
    {
        if (mClosed)
            return;
        mClosed = true;
        if (mSocket != null && mSocket.State == WebSocketState.Open)
        {
            try
            {
                mSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).Wait(1000);
            }
            catch (Exception)
            {
            }
        }
        mCancel.Cancel();
        if (mSocket != null)
            mSocket.Dispose();
    }
}

// Stand-in for the WebSocket plugin script: a ClientWebSocket whose received frames queue up for the frame loop.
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
	private readonly Uri mUrl;
	private readonly ClientWebSocket mSocket = new ClientWebSocket();
	private readonly ConcurrentQueue<byte[]> mMessages = new ConcurrentQueue<byte[]>();
	private readonly object mSendLock = new object();
	private Task mSending = Task.CompletedTask;
	private volatile bool mClosed;

	public volatile string error;

	public WebSocket(Uri url)
	{
		// GAME_SERVER_HOST points every connection at that host; the port stays the URI's.
		string host = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
		mUrl = string.IsNullOrEmpty(host) ? url : new UriBuilder(url) { Host = host }.Uri;
	}

	public IEnumerator Connect()
	{
		Task connect = mSocket.ConnectAsync(mUrl, CancellationToken.None);
		while (!connect.IsCompleted)
			yield return null;
		if (connect.Status != TaskStatus.RanToCompletion)
		{
			error = connect.Exception != null ? connect.Exception.GetBaseException().Message : "Connect cancelled";
			yield break;
		}
		Task.Run(ReceiveLoop);
	}

	private async Task ReceiveLoop()
	{
		byte[] buffer = new byte[8192];
		MemoryStream message = new MemoryStream();
		try
		{
			while (true)
			{
				WebSocketReceiveResult result = await mSocket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
				if (result.MessageType == WebSocketMessageType.Close)
				{
					if (!mClosed) error = "Connection closed by the server";
					return;
				}
				message.Write(buffer, 0, result.Count);
				if (result.EndOfMessage)
				{
					mMessages.Enqueue(message.ToArray());
					message.SetLength(0);
				}
			}
		}
		catch (Exception e)
		{
			if (!mClosed) error = e.Message;
		}
	}

	// Sends run one after another, in call order.
	private void Queue(Func<Task> send)
	{
		lock (mSendLock)
		{
			mSending = mSending.ContinueWith(t => send()).Unwrap().ContinueWith(t =>
			{
				if (t.Exception != null && !mClosed) error = t.Exception.GetBaseException().Message;
			});
		}
	}

	public void Send(byte[] buffer)
	{
		Queue(() => mSocket.SendAsync(new ArraySegment<byte>(buffer), WebSocketMessageType.Binary, true, CancellationToken.None));
	}

	public void SendString(string str)
	{
		byte[] buffer = Encoding.UTF8.GetBytes(str);
		Queue(() => mSocket.SendAsync(new ArraySegment<byte>(buffer), WebSocketMessageType.Text, true, CancellationToken.None));
	}

	public byte[] Recv()
	{
		return mMessages.TryDequeue(out byte[] message) ? message : null;
	}

	public string RecvString()
	{
		byte[] message = Recv();
		return message == null ? null : Encoding.UTF8.GetString(message);
	}

	public void Close()
	{
		mClosed = true;
		if (mSocket.State != WebSocketState.Open && mSocket.State != WebSocketState.CloseReceived)
		{
			mSocket.Abort();
			return;
		}
		Queue(() => mSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None));
	}
}

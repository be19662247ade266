// Stand-in for the game server: a WebSocket server on 127.0.0.1 that reports the text frames clients send and sends frames to them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class GameServer
{
	private readonly int mPort;
	private HttpListener mListener;
	private readonly List<WebSocket> mClients = new List<WebSocket>();
	private readonly List<string> mFrames = new List<string>();

	// Raised on a background thread for every text frame a client sends.
	public event Action<string> Received;

	public GameServer(int port = 22322)
	{
		mPort = port;
	}

	public int Port => mPort;

	public int ClientCount { get { lock (mClients) return mClients.Count; } }

	// Every text frame received so far, oldest first.
	public string[] Frames { get { lock (mFrames) return mFrames.ToArray(); } }

	public void Start()
	{
		mListener = new HttpListener();
		mListener.Prefixes.Add("http://127.0.0.1:" + mPort + "/");
		mListener.Start();
		Task.Run(() => AcceptLoop(mListener));
	}

	public void Stop()
	{
		WebSocket[] clients;
		lock (mClients)
		{
			clients = mClients.ToArray();
			mClients.Clear();
		}
		foreach (WebSocket client in clients)
		{
			lock (client)
			{
				try { client.CloseOutputAsync(WebSocketCloseStatus.EndpointUnavailable, "Server stopped", CancellationToken.None).Wait(1000); }
				catch (Exception) { }
				client.Abort();
			}
		}
		// Closed after the clients: closing it writes an HTTP reply onto connections still open.
		mListener?.Close();
		mListener = null;
	}

	// Sends one text frame to every connected client.
	public void Send(string frame)
	{
		byte[] data = Encoding.UTF8.GetBytes(frame);
		WebSocket[] clients;
		lock (mClients) clients = mClients.ToArray();
		foreach (WebSocket client in clients)
		{
			lock (client)
			{
				try { client.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Text, true, CancellationToken.None).Wait(); }
				catch (Exception) { }
			}
		}
	}

	private async Task AcceptLoop(HttpListener listener)
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			if (context.Request.IsWebSocketRequest)
			{
				_ = Serve(context);
			}
			else
			{
				context.Response.StatusCode = 400;
				context.Response.Close();
			}
		}
	}

	private async Task Serve(HttpListenerContext context)
	{
		WebSocket socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
		lock (mClients) mClients.Add(socket);
		byte[] buffer = new byte[8192];
		MemoryStream message = new MemoryStream();
		try
		{
			while (true)
			{
				WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
				if (result.MessageType == WebSocketMessageType.Close)
				{
					lock (socket) socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None).Wait(1000);
					break;
				}
				message.Write(buffer, 0, result.Count);
				if (!result.EndOfMessage)
					continue;
				if (result.MessageType == WebSocketMessageType.Text)
				{
					string frame = Encoding.UTF8.GetString(message.ToArray());
					lock (mFrames) mFrames.Add(frame);
					Received?.Invoke(frame);
				}
				message.SetLength(0);
			}
		}
		catch (Exception) { }
		finally
		{
			lock (mClients) mClients.Remove(socket);
			socket.Dispose();
		}
	}
}

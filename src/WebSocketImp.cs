/*
 * Keeps a single WebSocket in static state and turns its connect, error and receive results into
 * events. Connect closes any previous socket, creates a new one and starts a coroutine that
 * reports the outcome: a null or empty string on success, otherwise the error text. RunWebSocket
 * is the polling step; each call either reports a pending socket error or drains received frames
 * as byte or string events, depending on the mode chosen at Connect. Any detected error closes the
 * socket and clears the field, so later polls do nothing until Connect runs again.
 */
using System;
using System.Collections;
using UnityEngine;

public static class WebSocketImp
{
	private static WebSocket mWebSocket = null;

	public delegate void OnConnectResult(string strResult);
	public static event OnConnectResult mConnectEvent;

	public delegate void OnReceiveByte(byte[] buffer);
	public static event OnReceiveByte mRecvByteEvent;

	public delegate void OnReceiveString(string strBuffer);
	public static event OnReceiveString mRecvStringEvent;

	public delegate void OnError(string strErrMsg);
	public static event OnError mErrorEvent;

	/// <summary>
	/// Set on each Connect; chooses between Recv and RecvString in RunWebSocket.
	/// </summary>
	private static bool mUseByte;

	public static void Connect(string strUri,bool bUseByte)
	{
		mUseByte = bUseByte;
		if (mWebSocket != null)
		{
			mWebSocket.Close();
		}
		mWebSocket = new WebSocket(new Uri(strUri));
		Coroutiner.StartCoroutine(AsyncCoroutine());
	}

	public static void Close()
	{
		if (mWebSocket != null)
		{
			mWebSocket.Close();
		}
		mWebSocket = null;

		if (mConnectEvent != null)
		{
			mConnectEvent("User Closed");
		}
	}

	static IEnumerator AsyncCoroutine()
	{
		// Captured so that a coroutine whose socket was replaced or closed during the handshake
		// exits without reporting anything.
		WebSocket orgWebSocket = mWebSocket;
		yield return Coroutiner.StartCoroutine(mWebSocket.Connect());

		if (mWebSocket == null || orgWebSocket != mWebSocket)
		{
			yield break;
		}

		if (mWebSocket.error != null && mWebSocket.error.Length > 0)
		{
			string strLog = mWebSocket.error;
			mWebSocket.Close();
			mWebSocket = null;

			if (mConnectEvent != null)
			{
				mConnectEvent(strLog);
			}
			yield break;
		}

		if (mConnectEvent != null)
		{
			// At this point error is null or empty, which NetworkManager reads as success.
			mConnectEvent(mWebSocket.error);
		}

		yield break;
	}

	public static void SendByte(byte[] byteData)
	{
		// Each send first checks for a pending error; if there is one, the socket is dropped and
		// the error event fires in place of the send.
		if (mWebSocket.error != null && mWebSocket.error.Length > 0)
		{
			string strLog = mWebSocket.error;
			mWebSocket.Close();
			mWebSocket = null;

			if (mErrorEvent != null)
			{
				mErrorEvent(strLog);
			}
			return;
		}
		mWebSocket.Send(byteData);
	}

	public static void SendString(string strData)
	{
		if (mWebSocket.error != null && mWebSocket.error.Length > 0)
		{
			string strLog = mWebSocket.error;
			mWebSocket.Close();
			mWebSocket = null;

			if (mErrorEvent != null)
			{
				mErrorEvent(strLog);
			}
			return;
		}
		mWebSocket.SendString(strData);
	}

	// 分帧方式执行Websocket通讯
	public static void RunWebSocket()
	{
		if (mWebSocket == null)
			return;

		// A pending error is reported once, then the field is cleared so later polls return at
		// once.
		if (mWebSocket.error != null && mWebSocket.error.Length > 0)
		{
			string strLog = mWebSocket.error;
			mWebSocket.Close();
			mWebSocket = null;

			if (mErrorEvent != null)
			{
				mErrorEvent(strLog);
			}
			return;
		}

		// Drains every queued frame this frame; stops at the first null receive, or when a handler
		// has closed the socket.
		while(mWebSocket != null)
		{
			if (mUseByte == true)
			{
				byte[] recData = mWebSocket.Recv();
				if (recData == null)
				{
					break;
				}

				if (mRecvByteEvent != null)
				{
					mRecvByteEvent(recData);
				}
			}
			else
			{
				string recData = mWebSocket.RecvString();
				if (recData == null)
				{
					break;
				}

				if (mRecvStringEvent != null)
				{
					mRecvStringEvent(recData);
				}
			}
		}
	}
}

using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public static class NetworkManager
{
	/// <summary>
	/// Guards Init so the socket events are subscribed only once; subscribing twice would deliver
	/// each message twice.
	/// </summary>
	private static bool bInit = false;

	private static Queue<string> mProcessMsgQueue = new Queue<string>();

	//当前连接状态
	private static enConnectStatus mConnectStatus = enConnectStatus.enConnectStatus_DisConnected;
	
	// json消息代理(key is cmd id)
	private static Dictionary<ClientProto.command, JsonMessageDelegate> mJsonMessageDelegateMap = new Dictionary<ClientProto.command, JsonMessageDelegate>();

	// json消息代理(key is sub cmd id when cmd is command.enGSSubID)
	private static Dictionary<int, JsonMessageDelegate> mJsonMessageDelegateMapGS = new Dictionary<int, JsonMessageDelegate>();

	// 连接服务器返回结果事件
	public static event OnConnectResultEvent mConnectEvent;

	/// <summary>
	/// bSuccess is true when the socket layer reports a null or empty result string.
	/// </summary>
	public delegate void OnConnectResultEvent(bool bSuccess);

	// 连接服务器关闭(网络中断)
	public static event OnClosedEvent mCloseEvent;

	public delegate void OnClosedEvent(string errorMsg);

	public delegate void JsonMessageDelegate(JsonMessage jsonMsg);

	#region Module Init
	public static void Init()
	{
		if (bInit == true)
		{
			return;
		}

		bInit = true;

		WebSocketImp.mConnectEvent += OnWebSocketConnectResult;
		WebSocketImp.mErrorEvent += OnWebSocketError;
		WebSocketImp.mRecvByteEvent += OnWebSocketRcvByteMsg;
		WebSocketImp.mRecvStringEvent += OnWebSocketRcvStringMsg;
	}
	#endregion

	public static void Connect(string strServerIP, int iPort)
	{
		// Status moves to connecting right after the request; the real result arrives later
		// through OnWebSocketConnectResult.
		mConnectStatus = enConnectStatus.enConnectStatus_DisConnected;
		string uri =  "ws://" + strServerIP + ":" + iPort;
		WebSocketImp.Connect(uri, false);
		mConnectStatus = enConnectStatus.enConnectStatus_Connecting;
	}

	public static void Close()
	{
		// The socket layer reports this as a connect result with non-empty text, so status becomes
		// disconnected and mConnectEvent fires with false.
		WebSocketImp.Close();
	}

	// 分帧，需要在Update中进行调用(确保消息处理的安全性)
	public static void UpdateNetwork()
	{
		WebSocketImp.RunWebSocket();
	}

	public static enConnectStatus GetNetStatus()
	{
		return mConnectStatus;
	}

	public static void Send(string msg, bool bUseByte = false)
	{
		// Send failures are logged here instead of thrown, so callers get no return value or
		// exception either way.
		try
		{
			if (bUseByte)
			{
				byte[] bytes = System.Text.Encoding.Default.GetBytes(msg);
				WebSocketImp.SendByte(bytes);
			}
			else
			{
				WebSocketImp.SendString(msg);
			}
		}
		catch (Exception e)
		{
			Debug.LogError("Send Fail|"+e);
		}
	}

	public static void AddListerner(ClientProto.command cmdID, JsonMessageDelegate callback)
	{
		if (mJsonMessageDelegateMap != null && callback != null)
		{
			// Indexer assignment replaces an earlier listener for the same id instead of combining
			// the delegates.
			mJsonMessageDelegateMap[cmdID] = callback;
		}
	}

	public static void RemoveListerner(ClientProto.command cmdID, JsonMessageDelegate callback)
	{
		if (mJsonMessageDelegateMap != null && callback != null)
		{
			// Clears the slot only if it still holds this callback, so a listener registered by
			// someone else for the same id stays.
			JsonMessageDelegate current;
			if (mJsonMessageDelegateMap.TryGetValue(cmdID, out current) && current == callback)
			{
				// The key stays with a null value, which ProcessMessage treats the same as a
				// missing listener.
				mJsonMessageDelegateMap[cmdID] = null;
			}
		}
	}

	public static void AddGSListerner(int cmdID, JsonMessageDelegate callback)
	{
		if (mJsonMessageDelegateMapGS != null && callback != null)
		{
			mJsonMessageDelegateMapGS[cmdID] = callback;
		}
	}

	public static void RemoveGSListerner(int cmdID, JsonMessageDelegate callback)
	{
		if (mJsonMessageDelegateMapGS != null && callback != null)
		{
			JsonMessageDelegate current;
			if (mJsonMessageDelegateMapGS.TryGetValue(cmdID, out current) && current == callback)
			{
				mJsonMessageDelegateMapGS[cmdID] = null;
			}
		}
	}

	private static void OnWebSocketRcvByteMsg(byte[] buffer)
	{
	}

	private static void OnWebSocketRcvStringMsg(string strMsg)
	{
        // Null or empty frames are logged and never parsed.
        if (strMsg != null && strMsg.Length > 0)
		{
			ProcessMessage(strMsg);
		}
		else
		{
			Debug.LogError("OnWebSocketRcvStringMsg rev null msg !!!!");
		}
	}

	private static bool ProcessMessage(string strMsg)
	{
		var JsonMsg = JSONNode.Parse(strMsg);
		if (JsonMsg != null)
		{
			// The "cmd" field is read as text and converted with int.Parse.
			var _cmdID = int.Parse(JsonMsg["cmd"]);
			JsonMessageDelegate jsonMessageDelegate = null;
			// All game-server messages share one cmd id; their "subcmd" field selects among the
			// handlers added with AddGSListerner.
			if(_cmdID == (int)ClientProto.command.enGSSubID)
			{
				var _subCmdID = int.Parse(JsonMsg["subcmd"]);
				if (mJsonMessageDelegateMapGS != null)
				{
					mJsonMessageDelegateMapGS.TryGetValue(_subCmdID, out jsonMessageDelegate);
				}
			}
			else if (mJsonMessageDelegateMap != null)
			{
				mJsonMessageDelegateMap.TryGetValue((ClientProto.command)_cmdID, out jsonMessageDelegate);
			}

			if (jsonMessageDelegate != null)
			{
				JsonMessage jsonMsg = new JsonMessage();
				// iCmd keeps the top-level id, so game-server handlers see the shared id and not
				// the sub-command.
				jsonMsg.iCmd = (ClientProto.command)_cmdID;
				jsonMsg.strMsg = strMsg;

				jsonMessageDelegate(jsonMsg);
			}

		}
		// Returns true whether or not a listener was found.
		return true;
	}

	private static void OnWebSocketError(string strErrMsg)
	{
		// An error drops the status to disconnected before close listeners are notified.
		mConnectStatus = enConnectStatus.enConnectStatus_DisConnected;
		if (mCloseEvent != null)
		{
			mCloseEvent(strErrMsg);
		}
	}

	private static void OnWebSocketConnectResult(string strResult)
	{
		// A null or empty result means success; any text is treated as an error message.
		bool bRtn = (strResult == null || strResult.Length == 0);
		if (bRtn == true)
		{
			mConnectStatus = enConnectStatus.enConnectStatus_Connected;
		}
		else
		{
			mConnectStatus = enConnectStatus.enConnectStatus_DisConnected;
		}
		if (mConnectEvent != null)
		{
			mConnectEvent(bRtn);
		}
	}
}

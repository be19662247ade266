/*
 * Routes one game's server sub-commands into the global game-message event, holding them back
 * until DispatchMessageOnLoaded is called. Init registers the same handler for nine sub-command
 * ids in the network manager's game-server map, and Release removes it for the same ids. Messages
 * that arrive before loading are queued in arrival order; DispatchMessageOnLoaded replays them and
 * then switches the handler to forward each later message at once. The class also builds invite
 * text from the current room's details.
 */
using System.Collections.Generic;
using UnityEngine;

public class LpmjSubRule : TableSubRule
{
	/// <summary>
	/// Starts false and is set true only by DispatchMessageOnLoaded; nothing in this class resets
	/// it.
	/// </summary>
	private bool mIsGameLoaded = false;
	/// <summary>
	/// Messages received before loading, kept in arrival order until DispatchMessageOnLoaded
	/// replays and empties them.
	/// </summary>
	private List<JsonMessage> mCachedMessageList = new List<JsonMessage>();

	public override bool Init()
	{
		// Each registration replaces any handler already held for that id, because the map keeps
		// one delegate per sub-command.
		NetworkManager.AddGSListerner((int)LpmjProto.command.eCardOut, OnLpmjGameMessage);
		NetworkManager.AddGSListerner((int)LpmjProto.command.eGetCard, OnLpmjGameMessage);
		NetworkManager.AddGSListerner((int)LpmjProto.command.eOutCardResult, OnLpmjGameMessage);
		NetworkManager.AddGSListerner((int)LpmjProto.command.eStatusBegin, OnLpmjGameMessage);
		NetworkManager.AddGSListerner((int)LpmjProto.command.eGetBuHua, OnLpmjGameMessage);
		NetworkManager.AddGSListerner((int)LpmjProto.command.eHu, OnLpmjGameMessage);
		NetworkManager.AddGSListerner((int)LpmjProto.command.eWanGang, OnLpmjGameMessage);
		NetworkManager.AddGSListerner((int)LpmjProto.command.eReady, OnLpmjGameMessage);
		NetworkManager.AddGSListerner((int)LpmjProto.command.eOperateCardResult, OnLpmjGameMessage);

		return true;
	}

	public override string GetGameID()
	{
		return "2";
	}

	public override InvalieMessage MakeInviteMsg()
	{
		InvalieMessage res;
		res = new InvalieMessage();

		var currRoomDetail = LobbyManager.GetInstance().GetRoomDetail();
		// With no room detail the invite is returned with every field left at its default value.
		if (currRoomDetail == null)
		{
			return res;
		}

		res.title = "黑皮麻将约战";
		// Example: room 1234 with 4 players and 8 rounds gives a description naming room 1234, a
		// 4-player table and 8 rounds.
		res.desc = "黑皮麻将约战，房间ID:" + currRoomDetail.roomid + "," + currRoomDetail.playercount +
		"人局,局数:" + currRoomDetail.gamecount + ",一起来玩吧!";
		res.url = "https://download.example/app";
		res.shareTitle = "黑皮麻将：经典玩法,乐在其中";
		res.shareDesc = "快跟我一起玩经典黑皮麻将吧！";

		return res;
	}

	public override void Release()
	{
		// Each removal clears a slot only while it still holds this handler, so a handler
		// registered later by another owner for the same id is kept.
		NetworkManager.RemoveGSListerner((int)LpmjProto.command.eCardOut, OnLpmjGameMessage);
		NetworkManager.RemoveGSListerner((int)LpmjProto.command.eGetCard, OnLpmjGameMessage);
		NetworkManager.RemoveGSListerner((int)LpmjProto.command.eOutCardResult, OnLpmjGameMessage);
		NetworkManager.RemoveGSListerner((int)LpmjProto.command.eStatusBegin, OnLpmjGameMessage);
		NetworkManager.RemoveGSListerner((int)LpmjProto.command.eGetBuHua, OnLpmjGameMessage);
		NetworkManager.RemoveGSListerner((int)LpmjProto.command.eHu, OnLpmjGameMessage);
		NetworkManager.RemoveGSListerner((int)LpmjProto.command.eWanGang, OnLpmjGameMessage);
		NetworkManager.RemoveGSListerner((int)LpmjProto.command.eReady, OnLpmjGameMessage);
		NetworkManager.RemoveGSListerner((int)LpmjProto.command.eOperateCardResult, OnLpmjGameMessage);
	}

	public void DispatchMessageOnLoaded()
	{
		for (int i = 0; i < mCachedMessageList.Count; i++)
		{
			var tempGameMessage = new EventArgs_GameMessage();
			tempGameMessage.message = mCachedMessageList[i];
			GlobalEventNotify.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, tempGameMessage);
		}
		// The flag is set only after the replay, so cached messages go out before any later
		// message is forwarded directly.
		mCachedMessageList.Clear();
		mIsGameLoaded = true;
	}

    private void OnLpmjGameMessage(JsonMessage message)
	{
		// If the game isn't loaded yet, cache this message
		if (!mIsGameLoaded)
		{
			mCachedMessageList.Add(message);
			return;
		}

		// Once loaded, each message becomes its own event right away, with no buffering.
		var freshEvent = new EventArgs_GameMessage();
		freshEvent.message = message;
		GlobalEventNotify.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_GAMEMESSAGE, freshEvent);
	}
}

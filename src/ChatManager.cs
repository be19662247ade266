/*
 * Loads the chat phrase and emoji tables, indexes them by ID, and relays chat messages. Init
 * registers the chat handler, loads the "ChatCommon" and "ChatEmoj" tables through GameRes, and
 * copies each row into a dictionary keyed by mID. Lookups either filter rows by game ID or fetch a
 * single row. Outgoing text is wrapped into a chat request, and each incoming chat reply is raised
 * as event 124 for the UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatManager : LMMonoSingleton<ChatManager> {

    /// <summary>
    /// Keyed by row mID. If a table repeats an ID, the later row overwrites the earlier one.
    /// </summary>
    private Dictionary<int, LMGame.ChatCommonItem> mChatCommonDic = new Dictionary<int, LMGame.ChatCommonItem>();
    private Dictionary<int, LMGame.ChatEmojItem> mChatEmojDic = new Dictionary<int, LMGame.ChatEmojItem>();

    public void Init() {
        AddListerner();

        LMMonoSingleton<GameRes>.GetInstance().LoadData<LMGame.ChatCommon, LMGame.ChatCommonItem>("ChatCommon", false, true);
        LMMonoSingleton<GameRes>.GetInstance().LoadData<LMGame.ChatEmoj, LMGame.ChatEmojItem>("ChatEmoj", false, true);

        // Reads back the rows of the table loaded just above. A null result leaves the dictionary
        // empty.
        List<LMGame.ChatCommonItem> chatCommonList = LMMonoSingleton<GameRes>.GetInstance().GetData<LMGame.ChatCommonItem>();
        if (null != chatCommonList) {
            for (int i = 0; i < chatCommonList.Count; ++i) {
                mChatCommonDic[chatCommonList[i].mID] = chatCommonList[i];
            }
        }

        List<LMGame.ChatEmojItem> chatEmojList = LMMonoSingleton<GameRes>.GetInstance().GetData<LMGame.ChatEmojItem>();
        if (null != chatEmojList) {
            for (int i = 0; i < chatEmojList.Count; ++i) {
                mChatEmojDic[chatEmojList[i].mID] = chatEmojList[i];
            }
        }
    }

    public void Clear() {

    }

    void OnDestroy() {
        RemoveListerner();
    }

    public void AddListerner() {
        NetworkManager.AddListerner(ClientProto.command.CMD_CHAT, HandChatEvent);
    }

    public void RemoveListerner() {
        NetworkManager.RemoveListerner(ClientProto.command.CMD_CHAT, HandChatEvent);
    }

    /// <summary>
    /// The string is parsed with int.Parse, so a non-numeric id throws. Matching rows come back in
    /// dictionary enumeration order. With no match the result is an empty list, never null.
    /// </summary>
    public List<LMGame.ChatCommonItem> GetAllChatCommonList(string strGameID) {
        List<LMGame.ChatCommonItem> list = new List<LMGame.ChatCommonItem>();
        int iGameID = int.Parse(strGameID);
        foreach (KeyValuePair<int, LMGame.ChatCommonItem> itor in mChatCommonDic) {
            if (itor.Value.mGameID == iGameID) {
                list.Add(itor.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns null for an ID that is not in the table.
    /// </summary>
    public LMGame.ChatCommonItem GetChatCommonItem(int id) {
        if (mChatCommonDic.ContainsKey(id)) {
            return mChatCommonDic[id];
        }
        return null;
    }

    public List<LMGame.ChatEmojItem> GetAllChatEmojList(string strGameID) {
        List<LMGame.ChatEmojItem> list = new List<LMGame.ChatEmojItem>();
        int iGameID = int.Parse(strGameID);
        foreach (KeyValuePair<int, LMGame.ChatEmojItem> itor in mChatEmojDic) {
            if (itor.Value.mGameID == iGameID) {
                list.Add(itor.Value);
            }
        }
        return list;
    }

    public LMGame.ChatEmojItem GetChatEmojItem(int id) {
        if (mChatEmojDic.ContainsKey(id)) {
            return mChatEmojDic[id];
        }
        return null;
    }

    /// <summary>
    /// The text goes into the content's "tent" field and the chat type is sent as its int value.
    /// </summary>
    public void SendChatReq(ClientProto.enChatType chatType, string strContent) {
        ClientProto.CS_CMD_CHAT chatReq = new ClientProto.CS_CMD_CHAT();
        chatReq.cmd = (int)ClientProto.command.CMD_CHAT;
        chatReq.body = new ClientProto.CS_CMD_CHAT_body();
        ClientProto.chatContent chatContentTmp = new ClientProto.chatContent();
        chatContentTmp.tent = strContent;
        chatContentTmp.type = (int)chatType;
        chatReq.body.content = chatContentTmp;
        string jsonChatReq = JsonUtility.ToJson(chatReq);
        NetworkManager.Send(jsonChatReq);
    }

    private void HandChatEvent(JsonMessage jsonMsg) {
        if (null != jsonMsg) {
            // A null parse result is logged as an error and raises no event.
            ClientProto.SC_CMD_CHAT chatRes = jsonMsg.Parse<ClientProto.SC_CMD_CHAT>();
            if (null != chatRes) {
                Debug.Log(jsonMsg);
                EventArgs_ChatMsg arg = new EventArgs_ChatMsg();
                arg.mChatMsg = chatRes;
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent(124, arg);
            } else {
                Debug.LogError("chatRes is nulll !!!");
            }
        } else {
            Debug.LogError("Chat JsonMessage New Failed !!!");
        }
    }
}

/*
 * Table chat panel with two tabs, preset phrases and emoji. Start gets the current room's game id
 * from the lobby manager, asks the chat manager for that game's phrase and emoji lists, and passes
 * each list to its sub-panel. If no room is set, it logs an error and fills neither tab. The tab
 * buttons and SetDisplay(true) switch the same four objects in opposite pairs: each tab's "Un"
 * image hides on its own tab and shows on the other, and only the matching sub-panel is visible.
 * The button listeners exist only while the panel is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using LMGame;

public class UITableChat : MonoBehaviour
{
    [SerializeField]
    private Button mCommonButton = null;

    [SerializeField]
    private Button mEmojButton = null;

    [SerializeField]
    private Image mCommonUnImage = null;

    [SerializeField]
    private Image mEmojUnImage = null;

    [SerializeField]
    private UITableChatCommon mTableChatCommon = null;

    [SerializeField]
    private UITableChatEmoj mTableChatEmoj = null;

    void Start()
    {
        // Start runs once per component, so the lists belong to whichever room is current at that
        // moment and are not reloaded when the panel is shown again.
        ClientProto.RoomDetail curRoom = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomDetail();
        if (null == curRoom)
        {
            Debug.LogError("Invalid RoomDetail");
            return;
        }

        // 配置表
        List<ChatCommonItem> commonList = LMMonoSingleton<ChatManager>.GetInstance().GetAllChatCommonList(curRoom.gameid);
        // A null list or an unbound sub-panel is skipped for each tab separately, so one tab can
        // be filled while the other stays empty.
        if (null != commonList)
        {
            if (null != mTableChatCommon)
            {
                mTableChatCommon.SetData(commonList);
            }            
        }
        List<ChatEmojItem> emojList = LMMonoSingleton<ChatManager>.GetInstance().GetAllChatEmojList(curRoom.gameid);
        if (null != emojList)
        {
            if (null != mTableChatEmoj)
            {
                mTableChatEmoj.SetData(emojList);
            }
        }
    }

    void OnEnable()
    {
        mCommonButton.onClick.AddListener(HandleCommonEvent);
        mEmojButton.onClick.AddListener(HandleEmojEvent);
    }

    void OnDisable()
    {
        mCommonButton.onClick.RemoveListener(HandleCommonEvent);
        mEmojButton.onClick.RemoveListener(HandleEmojEvent);
    }

    void OnDestroy()
    {
        mCommonButton = null;
        mEmojButton = null;
        mCommonUnImage = null;
        mEmojUnImage = null;
        mTableChatCommon = null;
        mTableChatEmoj = null;
    }

    /// <summary>
    /// Showing always resets to the phrase tab, whatever tab was open last. Hiding only deactivates
    /// the panel and leaves the tab state as it was.
    /// </summary>
    public void SetDisplay(bool bShow)
    {
        if (bShow)
        {
            if (null != mCommonUnImage)
            {
                mCommonUnImage.gameObject.SetActive(false);
            }
            if (null != mEmojUnImage)
            {
                mEmojUnImage.gameObject.SetActive(true);
            }
            if (null != mTableChatCommon)
            {
                mTableChatCommon.SetDisplay(true);
            }
            if (null != mTableChatEmoj)
            {
                mTableChatEmoj.SetDisplay(false);
            }
        }

        this.gameObject.SetActive(bShow);
    }

    void HandleCommonEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

        if (null != mCommonUnImage)
        {
            mCommonUnImage.gameObject.SetActive(false);
        }
        if (null != mEmojUnImage)
        {
            mEmojUnImage.gameObject.SetActive(true);
        }
        if (null != mTableChatCommon)
        {
            mTableChatCommon.SetDisplay(true);
        }
        if (null != mTableChatEmoj)
        {
            mTableChatEmoj.SetDisplay(false);
        }
    }

    /// <summary>
    /// This mirrors the phrase tab: the phrase "Un" image shows and the emoji panel is the only one
    /// visible.
    /// </summary>
    void HandleEmojEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

        if (null != mCommonUnImage)
        {
            mCommonUnImage.gameObject.SetActive(true);
        }
        if (null != mEmojUnImage)
        {
            mEmojUnImage.gameObject.SetActive(false);
        }
        if (null != mTableChatCommon)
        {
            mTableChatCommon.SetDisplay(false);
        }
        if (null != mTableChatEmoj)
        {
            mTableChatEmoj.SetDisplay(true);
        }
    }
}

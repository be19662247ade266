/*
 * Shows one player's avatar, name, score and chat bubbles at a seat. Poker13CardPlayerHeadData
 * carries the seat's fields into SetDisplay. SetDisplay records mUserID, fills the labels,
 * activates the head, and either uses mHeadSprite or downloads the avatar from mImageUrl. While
 * enabled, the head listens to the global chat event and shows a text or emoji bubble only for
 * messages whose player id matches mUserID. Clicking the head toggles an info panel with name, ID
 * and IP, and any left mouse press closes it again through Update.
 */
using System.Collections;
using System.Collections.Generic;
using ClientProto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Poker13CardPlayer.SetHeadDisplay fills this data. mHeadSprite is the fallback avatar used when
/// mImageUrl is null or empty, and it defaults to null.
/// </summary>
public class Poker13CardPlayerHeadData
{
    public bool bIsRoomMaster = false;
    public string mName;
    public string mScore;
    public string mImageUrl;
    public Sprite mHeadSprite = null;
    public string mID;
    public string mIP;
    public int mChair = 0;
}

public class Poker13CardPlayerHead : MonoBehaviour
{
    [SerializeField]
    private Text mPlayerNameText;

    [SerializeField]
    private Image mPlayerHeadImage;

    [SerializeField]
    private Text mPlayerScoreText;

    [SerializeField]
    private GameObject mRoomMaster;

    [SerializeField]
    private GameObject mHeadInfo;
    [SerializeField]
    private Image mHeadInfoHeadImage;
    [SerializeField]
    private Text mHeadInfoNameText;
    [SerializeField]
    private Text mHeadInfoIDText;
    [SerializeField]
    private Text mHeadInfoIPText;

    [SerializeField]
    private GameObject mCommonInfo;
    [SerializeField]
    private Text mCommonInfoText;

    [SerializeField]
    private GameObject mEmojInfo;
    [SerializeField]
    private Image mEmojImage;

    /// <summary>
    /// mOpenInfo tracks whether mHeadInfo is showing. mUserID is the id that chat messages are
    /// matched against and stays empty until SetDisplay runs. mWaitTimeCoroutine holds the running
    /// bubble timer so that a newer message can stop it.
    /// </summary>
    private bool mOpenInfo = false;
    private string mUserID = string.Empty;
    private Coroutine mWaitTimeCoroutine;

    void Start()
    {

    }

    void OnEnable()
    {
        // The subscription and click listener are added on every enable and removed in OnDisable.
        // They must stay paired, or each re-enable would add a second handler. The head needs a
        // Button on the same object.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_CHAT_MSG, this.HandleChatMsgEvent);

        this.GetComponent<Button>().onClick.AddListener(HandlePlayerHeadClickEvent);
    }

    void OnDisable()
    {
        // Unsubscribes only when a notifier instance already exists.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().UnSubscribeEvent((int)GlobalEventDef.EVENT_GLOBAL_CHAT_MSG, this.HandleChatMsgEvent);
        }
        this.GetComponent<Button>().onClick.RemoveListener(HandlePlayerHeadClickEvent);
    }

    void Update()
    {
        // Any left mouse press while the panel is open closes it, including presses outside the
        // head.
        if (mOpenInfo && Input.GetMouseButtonDown(0))
        {
            mOpenInfo = false;
            mHeadInfo.SetActive(false);
        }
    }


    void OnDestroy()
    {
        mPlayerNameText = null;

        mPlayerHeadImage = null;

        mPlayerScoreText = null;

        mRoomMaster = null;

        mHeadInfo = null;
        mHeadInfoHeadImage = null;
        mHeadInfoNameText = null;
        mHeadInfoIDText = null;
        mHeadInfoIPText = null;
        mCommonInfo = null;
        mEmojInfo = null;
        mCommonInfoText = null;
        mEmojImage = null;
    }

    public void SetDisplayScore(int iScore)
    {
        if (mPlayerScoreText != null)
        {
            mPlayerScoreText.text = "道数: " + iScore.ToString();
        }
    }

    public void SetDisplay(Poker13CardPlayerHeadData data)
    {
        mUserID = data.mID;

        if (mRoomMaster != null)
        {
            mRoomMaster.SetActive(data.bIsRoomMaster);
        }

        if (mPlayerNameText != null)
        {
            mPlayerNameText.text = data.mName;
        }

        if (mHeadInfoNameText != null)
        {
            mHeadInfoNameText.text = data.mName;
        }

        // Activating the head here is what makes CanPlay on the owning seat return true. It comes
        // before the download, since a coroutine cannot start on an inactive object.
        this.gameObject.SetActive(true);

        // A null or empty URL falls back to data.mHeadSprite, and when that is null both images
        // are left without a sprite. Otherwise both images update only after the download
        // finishes.
        if ((data.mImageUrl != null && data.mImageUrl.Length <= 0) ||
            data.mImageUrl == null)
        {
            mHeadInfoHeadImage.sprite = data.mHeadSprite;
            mPlayerHeadImage.sprite = data.mHeadSprite;
        }
        else
        {
            StartCoroutine(SetHeadICon(data.mImageUrl));
        }

        if (mHeadInfoIDText != null)
        {
            mHeadInfoIDText.text = data.mID;
        }

        if (mHeadInfoIPText != null)
        {
            mHeadInfoIPText.text = data.mIP;
        }
    }

    IEnumerator SetHeadICon(string strUrl)
    {
        using WWW getHeadIcon = new WWW(strUrl);
        yield return getHeadIcon;
        // On a download error, the error is logged and both images keep their current sprites.
        if (!string.IsNullOrEmpty(getHeadIcon.error))
        {
            Debug.LogError("SetHeadICon : " + getHeadIcon.error);
            yield break;
        }

        // 64x64 is only the starting size, because LoadImageIntoTexture resizes the texture to the
        // downloaded image. Each sprite rect then uses the resulting width and height, and each
        // image gets its own Sprite over the same texture.
        Texture2D tex = new Texture2D(64, 64, TextureFormat.RGB24, false);
        getHeadIcon.LoadImageIntoTexture(tex);

        mHeadInfoHeadImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        mPlayerHeadImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        yield break;
    }

    private void HandleChatMsgEvent(int iEventID, object args)
    {
        // Both bubbles are hidden on every chat event, including messages from other players,
        // before the sender id is checked.
        if (mCommonInfo != null)
        {
            mCommonInfo.SetActive(false);
        }

        if (mEmojInfo != null)
        {
            mEmojInfo.SetActive(false);
        }

        // args must be an EventArgs_ChatMsg, or the cast throws.
        EventArgs_ChatMsg eventArgs = (EventArgs_ChatMsg)args;
        ClientProto.SC_CMD_CHAT mChatMsg = eventArgs.mChatMsg;
        if (mChatMsg != null)
        {
            string strUserid = mChatMsg.body.playerId;

            if (mUserID.Equals(strUserid))
            {
                ClientProto.chatContent content = mChatMsg.body.content;
                if (content != null)
                {
                    // content.tent must parse as an integer, or int.Parse throws. The parsed value
                    // selects the common item for text messages and the emoji item for image
                    // messages.
                    int type = int.Parse(content.tent);
                    switch ((enChatType)content.type)
                    {
                        // Default and voice messages show nothing, but they still restart the hide
                        // timer below.
                        case enChatType.enChatType_default:
                            {

                            }
                            break;
                        case enChatType.enChatType_Text:
                            {
                                if (mCommonInfo != null)
                                {
                                    mCommonInfo.SetActive(true);
                                }
                                int iLocID = LMMonoSingleton<ChatManager>.GetInstance().GetChatCommonItem(type).mLocID;
                                mCommonInfoText.text = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)iLocID);
                            }
                            break;
                        case enChatType.enChatType_Image:
                            {
                                if (mEmojInfo != null)
                                {
                                    mEmojInfo.SetActive(true);
                                }

                                string strText = LMMonoSingleton<ChatManager>.GetInstance().GetChatEmojItem(type).mEmojName;
                                // Emoji sprites are loaded from Resources under the Emoj folder,
                                // using the item's mEmojName.
                                Sprite emojSprite = (Sprite)Resources.Load("Emoj/" + strText, typeof(Sprite));

                                mEmojImage.sprite = emojSprite;
                            }
                            break;
                        case enChatType.enChatType_Voice:
                            {

                            }
                            break;
                    }
                }
            }

            // Each message restarts the 2.5 second timer, which hides both bubbles when it ends.
            if (mWaitTimeCoroutine != null)
            {
                StopCoroutine(mWaitTimeCoroutine);
            }
            mWaitTimeCoroutine = StartCoroutine(WaitTime(2.5f));
        }
    }

    /// <summary>
    /// Hides both bubbles after fTime seconds, unless a newer message stops the timer first.
    /// </summary>
    IEnumerator WaitTime(float fTime)
    {
        yield return new WaitForSeconds(fTime);

        if (mCommonInfo != null)
        {
            mCommonInfo.SetActive(false);
        }

        if (mEmojInfo != null)
        {
            mEmojInfo.SetActive(false);
        }
        yield break;
    }

    /// <summary>
    /// Toggles the info panel. When mHeadInfo is unassigned, clicks do nothing.
    /// </summary>
    private void HandlePlayerHeadClickEvent()
    {
        if (mHeadInfo != null)
        {
            if (!mOpenInfo)
            {
                mOpenInfo = true;
                mHeadInfo.SetActive(true);
            }
            else
            {
                mOpenInfo = false;
                mHeadInfo.SetActive(false);
            }
        }
    }
}

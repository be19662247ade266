/*
 * Action bar for a Teen Patti table. SetDisplay applies a TeenPattiToolBarData, choosing whether
 * Show or Side Show is visible and sliding the bar in or out, while ProcessAddSub applies a stake
 * change message to the value text and button sprites. Each button handler plays a sound and sends
 * a CMD_GAME_MESSAGE JSON command through NetworkManager, but only after the slide tween has
 * completed, which mAnimationFinish tracks. Stake changes are only requested here; the displayed
 * value changes when a SC_SUBS_GAME_CHANGESTAKE message is passed to ProcessAddSub.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using com.CalriTia.StateMachine;

public class TeenPattiToolBar : MonoBehaviour
{
    [SerializeField]
    Button mTeenPattiPackButton;

    [SerializeField]
    Button mTeenPattiSideShowButton;

    [SerializeField]
    Button mTeenPattiChaalButton;

    [SerializeField]
    Button mTeenPattiShowButton;

    [SerializeField]
    Button mTeenPattiAddButton;

    [SerializeField]
    Button mTeenPattiCutButton;

    [SerializeField]
    Text mTeenPattiValueText;

    /// <summary>
    /// Sprites swapped onto the add and cut buttons' Image to show whether each action is allowed;
    /// only the sprite changes, and the Button's interactable state is never touched here.
    /// </summary>
    [SerializeField]
    Sprite mTeenPattiAddUseText;

    [SerializeField]
    Sprite mTeenPattiCutUseText;

    [SerializeField]
    Sprite mTeenPattiAddNoUseText;

    [SerializeField]
    Sprite mTeenPattiCutNoUseText;

    [SerializeField]
    Text mTeenPattiChaalText;

    /// <summary>
    /// Cleared at the start of each SetDisplay slide and set when its tween completes; every click
    /// handler ignores input while it is false, so clicks are dropped until the first slide
    /// finishes.
    /// </summary>
    private bool mAnimationFinish = false;

    /// <summary>
    /// Last bShow passed to SetDisplay, returned by ToolBarShow; it is set immediately, before the
    /// slide finishes.
    /// </summary>
    private bool mShow = false;

    void Start ()
    {
      
    }

    void OnEnable()
    {
        // Listeners added here are removed in OnDisable with the same method groups, so disabling
        // and re-enabling never stacks duplicate handlers.
        mTeenPattiPackButton.onClick.AddListener(HandlePackEvent);

        mTeenPattiSideShowButton.onClick.AddListener(HandleSideShowEvent);

        mTeenPattiChaalButton.onClick.AddListener(HandleChaalEvent);

        mTeenPattiShowButton.onClick.AddListener(HandleShowEvent);

        mTeenPattiAddButton.onClick.AddListener(HandleAddEvent);

        mTeenPattiCutButton.onClick.AddListener(HandleCutEvent);
    }

    void OnDisable()
    {
        mTeenPattiPackButton.onClick.RemoveListener(HandlePackEvent);

        mTeenPattiSideShowButton.onClick.RemoveListener(HandleSideShowEvent);

        mTeenPattiChaalButton.onClick.RemoveListener(HandleChaalEvent);

        mTeenPattiShowButton.onClick.RemoveListener(HandleShowEvent);

        mTeenPattiAddButton.onClick.RemoveListener(HandleAddEvent);

        mTeenPattiCutButton.onClick.RemoveListener(HandleCutEvent);
    }

    void OnDestroy()
    {
        mTeenPattiPackButton = null;

        mTeenPattiSideShowButton = null;

        mTeenPattiChaalButton = null;

        mTeenPattiShowButton = null;

        mTeenPattiAddButton = null;

        mTeenPattiCutButton = null;

        mTeenPattiValueText = null;

        mTeenPattiAddUseText = null;

        mTeenPattiCutUseText = null;

        mTeenPattiAddNoUseText = null;

        mTeenPattiCutNoUseText = null;
        
        mTeenPattiChaalText = null;
    }

    public bool ToolBarShow()
    {
        return mShow;
    }

    /// <summary>
    /// Resets the stake sprites, writes iValue, shows at most one of Show and Side Show by eType,
    /// then slides the bar up to local Y 12 in 0.4 s when shown or down to Y -90 in 0.2 s when
    /// hidden.
    /// </summary>
    public void SetDisplay(TeenPattiToolBarData data)
    {
        mShow = data.bShow;

        // Sprites reset to add-allowed and cut-blocked on each call, until ProcessAddSub reports
        // otherwise.
        mTeenPattiAddButton.GetComponent<Image>().sprite = mTeenPattiAddUseText;

        mTeenPattiCutButton.GetComponent<Image>().sprite = mTeenPattiCutNoUseText;

        this.SetValue(data.iValue);

        // Any eType other than Show or SideShow hides both buttons.
        if (data.eType == enTeenPattiToolBarType.enTeenPattiToolBarType_Show)
        {
            mTeenPattiSideShowButton.gameObject.SetActive(false);
            mTeenPattiShowButton.gameObject.SetActive(true);
        }
        else if (data.eType == enTeenPattiToolBarType.enTeenPattiToolBarType_SideShow)
        {
            mTeenPattiSideShowButton.gameObject.SetActive(true);
            mTeenPattiShowButton.gameObject.SetActive(false);
        }
        else
        {
            mTeenPattiSideShowButton.gameObject.SetActive(false);
            mTeenPattiShowButton.gameObject.SetActive(false);
        }

        // The slide needs an Image on this object; without one no tween runs and mAnimationFinish
        // keeps whatever value it had.
        Image mPositionImage = this.GetComponent<Image>();
        if(mPositionImage != null)
        {
            RectTransform mPositionTransform = mPositionImage.rectTransform;
            // Clearing the flag and killing the running tween first means a hide issued during a
            // show cannot let the earlier tween's OnComplete re-enable input early, since DOKill
            // does not fire OnComplete by default.
            mAnimationFinish = false;
            mPositionTransform.DOKill();
            Debug.Log("TIME : " + Time.realtimeSinceStartup + " | Status : " + data.bShow);
            if (data.bShow)
            {
                // Both branches set the flag on completion, so clicks are accepted again after a
                // hide as well as after a show.
                mPositionTransform.DOLocalMoveY(12.0f, 0.4f).OnComplete(() => { mAnimationFinish = true; });
            }
            else
            {
                mPositionTransform.DOLocalMoveY(-90.0f, 0.2f).OnComplete(() => { mAnimationFinish = true; });
            }
        }

        return;
    }

    /// <summary>
    /// Sets the label to "Chaal" when true and "Blind" otherwise; does nothing if the label is not
    /// assigned.
    /// </summary>
    public void SetToolBarChaal(bool bChaal)
    {
        if(mTeenPattiChaalText != null)
        {
            if (bChaal)
            {
                mTeenPattiChaalText.text = "Chaal";
            }
            else
            {
                mTeenPattiChaalText.text = "Blind";
            }
        }

        return;
    }

    public void SetValue(int iValue)
    {
        mTeenPattiValueText.text = iValue.ToString();
    }

    /// <summary>
    /// Parses the displayed text back to an int, so it throws FormatException if the label text is
    /// not an integer.
    /// </summary>
    public int GetValue()
    {
        return int.Parse(mTeenPattiValueText.text);
    }
    
    /// <summary>
    /// Example: canAddStake false and canSubStake true shows the add no-use sprite and the cut use
    /// sprite, alongside newStake as text.
    /// </summary>
    public void ProcessAddSub(TeenPattiProto.SC_SUBS_GAME_CHANGESTAKE gameChangeStakeMsg)
    {
        bool mCanAddStake = gameChangeStakeMsg.canAddStake;
        bool mCanSubStake = gameChangeStakeMsg.canSubStake;
        int mNewStake = gameChangeStakeMsg.newStake;

        mTeenPattiValueText.text = mNewStake.ToString();
        mTeenPattiAddButton.GetComponent<Image>().sprite = mCanAddStake ? mTeenPattiAddUseText : mTeenPattiAddNoUseText;
        mTeenPattiCutButton.GetComponent<Image>().sprite = mCanSubStake ? mTeenPattiCutUseText : mTeenPattiCutNoUseText;
    }
    
    /// <summary>
    /// The pack request carries no payload: only cmd and subcmd differ between handlers, and the
    /// body is a new empty CS_CMD_GAME_MESSAGE_body.
    /// </summary>
    void HandlePackEvent()
    {
        if(mAnimationFinish)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("TeenPatti_game_pack");

            ClientProto.CS_CMD_GAME_MESSAGE msg = new ClientProto.CS_CMD_GAME_MESSAGE();
            msg.cmd = (int)ClientProto.command.CMD_GAME_MESSAGE;
            msg.subcmd = (int)TeenPattiProto.command.SUBS_GAME_PACK;
            msg.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();

            string jsonStr = JsonUtility.ToJson(msg);
            NetworkManager.Send(jsonStr, false);
        }
    }

    void HandleSideShowEvent()
    {
        if(mAnimationFinish)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("TeenPatti_game_button");

            ClientProto.CS_CMD_GAME_MESSAGE msg = new ClientProto.CS_CMD_GAME_MESSAGE();
            msg.cmd = (int)ClientProto.command.CMD_GAME_MESSAGE;
            msg.subcmd = (int)TeenPattiProto.command.SUBS_GAME_SIDESHOW_REQUEST;
            msg.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();

            string jsonStr = JsonUtility.ToJson(msg);
            NetworkManager.Send(jsonStr, false);
        }
    }

    /// <summary>
    /// Sends the SUBS_GAME_FLLOW subcommand whatever label SetToolBarChaal has set; the label does
    /// not change what is sent.
    /// </summary>
    void HandleChaalEvent()
    {
        if(mAnimationFinish)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("TeenPatti_game_button");

            ClientProto.CS_CMD_GAME_MESSAGE msg = new ClientProto.CS_CMD_GAME_MESSAGE();
            msg.cmd = (int)ClientProto.command.CMD_GAME_MESSAGE;
            msg.subcmd = (int)TeenPattiProto.command.SUBS_GAME_FLLOW;
            msg.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();

            string jsonStr = JsonUtility.ToJson(msg);
            NetworkManager.Send(jsonStr, false);
        }
    }

    void HandleShowEvent()
    {
        if(mAnimationFinish)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("TeenPatti_game_button");

            ClientProto.CS_CMD_GAME_MESSAGE msg = new ClientProto.CS_CMD_GAME_MESSAGE();
            msg.cmd = (int)ClientProto.command.CMD_GAME_MESSAGE;
            msg.subcmd = (int)TeenPattiProto.command.SUBS_GAME_SHOW;
            msg.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();

            string jsonStr = JsonUtility.ToJson(msg);
            NetworkManager.Send(jsonStr, false);
        }
    }

    /// <summary>
    /// Add and cut share SUBS_GAME_CHANGESTAKE and differ only in isAdd inside privatedata; the
    /// value text is not changed here, only by ProcessAddSub.
    /// </summary>
    void HandleAddEvent()
    {
        if(mAnimationFinish)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("TeenPatti_game_rise");

            ClientProto.CS_CMD_GAME_MESSAGE gameMsg = new ClientProto.CS_CMD_GAME_MESSAGE();
            gameMsg.cmd = (int)ClientProto.command.CMD_GAME_MESSAGE;
            gameMsg.subcmd = (int)TeenPattiProto.command.SUBS_GAME_CHANGESTAKE;

            // The inner object is serialized first so privatedata holds its JSON text with isAdd
            // true, which is then nested as a string inside the outer JSON.
            string strPrivateData = JsonUtility.ToJson(new TeenPattiProto.CS_SUBS_GAME_CHANGESTAKE() { isAdd = true });
            gameMsg.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();
            gameMsg.body.privatedata = strPrivateData;

            string jsonStr = JsonUtility.ToJson(gameMsg);
            NetworkManager.Send(jsonStr, false);
        }
    }

    /// <summary>
    /// Same request as HandleAddEvent with isAdd false, but it plays the generic button sound
    /// instead of the rise sound.
    /// </summary>
    void HandleCutEvent()
    {
        if(mAnimationFinish)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound("TeenPatti_game_button");

            ClientProto.CS_CMD_GAME_MESSAGE gameMsg = new ClientProto.CS_CMD_GAME_MESSAGE();
            gameMsg.cmd = (int)ClientProto.command.CMD_GAME_MESSAGE;
            gameMsg.subcmd = (int)TeenPattiProto.command.SUBS_GAME_CHANGESTAKE;

            string strPrivateData = JsonUtility.ToJson(new TeenPattiProto.CS_SUBS_GAME_CHANGESTAKE() { isAdd = false });
            gameMsg.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();
            gameMsg.body.privatedata = strPrivateData;

            string jsonStr = JsonUtility.ToJson(gameMsg);
            NetworkManager.Send(jsonStr, false);
        }
    }
}

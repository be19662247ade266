/*
 * Collects a six-digit room number from an on-screen keypad and sends it as a join request once
 * the sixth digit is entered. Each digit press plays a click sound, appends a one-character string
 * to mPasswordList and calls ShowPassword. ShowPassword redraws the digit slots and, at six
 * digits, joins them and passes the result to LobbyManager.SendJoinRoomReq. Delete removes the
 * last digit and redraws, while re-input clears everything without going through ShowPassword.
 * SetDisplay empties the list and slots before showing the panel, so each opening starts blank;
 * closing only hides it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

public class UILobbyEnterRoom : MonoBehaviour
{
    [SerializeField] private Button mCloseButton;
    [SerializeField] private Button mRemoveButton;
    [SerializeField] private Button mReInputButton;
    /// <summary>
    /// Ten keypad buttons; OnEnable and OnDisable index 0 through 9, so the array needs at least
    /// ten entries.
    /// </summary>
    [SerializeField] private Button[] mNumButton;
    /// <summary>
    /// One slot per entered digit; ShowPassword writes digit i into slot i, so at least six slots
    /// are needed.
    /// </summary>
    [SerializeField] private Text[] mNumText;

    /// <summary>
    /// Entered digits as single-character strings in entry order; the digit handlers keep the count
    /// at six or fewer.
    /// </summary>
    private List<string> mPasswordList = new List<string>();

    // Use this for initialization
    void Start()
    {
        mPasswordList.Clear();
    }

    /// <summary>
    /// Listeners are added here and removed in OnDisable in matching pairs, so hiding and reshowing
    /// the panel never doubles a handler.
    /// </summary>
    void OnEnable()
    {
        mCloseButton.onClick.AddListener(HandleCloseEvent);
        mRemoveButton.onClick.AddListener(HandleDelEvent);           //按钮的事件绑定，在UI显示的时候就绑定
        mReInputButton.onClick.AddListener(HandleReInputEvent);
        mNumButton[0].onClick.AddListener(HandleNum0Event);
        mNumButton[1].onClick.AddListener(HandleNum1Event);
        mNumButton[2].onClick.AddListener(HandleNum2Event);
        mNumButton[3].onClick.AddListener(HandleNum3Event);
        mNumButton[4].onClick.AddListener(HandleNum4Event);
        mNumButton[5].onClick.AddListener(HandleNum5Event);
        mNumButton[6].onClick.AddListener(HandleNum6Event);
        mNumButton[7].onClick.AddListener(HandleNum7Event);
        mNumButton[8].onClick.AddListener(HandleNum8Event);
        mNumButton[9].onClick.AddListener(HandleNum9Event);
    }

    void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(HandleCloseEvent);
        mRemoveButton.onClick.RemoveListener(HandleDelEvent);           //按钮的事件解绑，在UI隐藏的时候就解绑
        mReInputButton.onClick.RemoveListener(HandleReInputEvent);
        mNumButton[0].onClick.RemoveListener(HandleNum0Event);
        mNumButton[1].onClick.RemoveListener(HandleNum1Event);
        mNumButton[2].onClick.RemoveListener(HandleNum2Event);
        mNumButton[3].onClick.RemoveListener(HandleNum3Event);
        mNumButton[4].onClick.RemoveListener(HandleNum4Event);
        mNumButton[5].onClick.RemoveListener(HandleNum5Event);
        mNumButton[6].onClick.RemoveListener(HandleNum6Event);
        mNumButton[7].onClick.RemoveListener(HandleNum7Event);
        mNumButton[8].onClick.RemoveListener(HandleNum8Event);
        mNumButton[9].onClick.RemoveListener(HandleNum9Event);
    }

    void OnDestroy()
    {
        mCloseButton = null;
        mRemoveButton = null;
        mReInputButton = null;
        mNumButton = null;
        mNumText = null;
    }

    /// <summary>
    /// Clearing here means reopening after a close starts from an empty entry, since
    /// HandleCloseEvent leaves the digits in place.
    /// </summary>
    public void SetDisplay()
    {
        mPasswordList.Clear();
        for (int i = 0; i < mNumText.Length; i++)
        {
            mNumText[i].text = string.Empty;
        }
        this.gameObject.SetActive(true);
    }

    //显示玩家输入的6位数字
    private void ShowPassword()
    {
        // Blanks every slot first so that a slot freed by a delete is emptied, then refills only
        // the slots backed by a digit.
        for (int i = 0; i < mNumText.Length; i++)
        {
            mNumText[i].text = string.Empty;
        }
        for (int i = 0; i < mPasswordList.Count; i++)
        {
            mNumText[i].text = mPasswordList[i];
        }
        // Reached only when the sixth digit is added, because the digit handlers return early at
        // six; for example, digits 1,2,3,4,5,6 give the request string 123456. Deleting a digit
        // and entering another one sends a new request.
        if (mPasswordList.Count >= 6)
        {
            string strPassword = string.Empty;
            for (int i = 0; i < mPasswordList.Count; i++)
            {
                strPassword = strPassword + mPasswordList[i];
            }

            LobbyManager lm = LMMonoSingleton<LobbyManager>.GetInstance();
            lm.SendJoinRoomReq(strPassword);
        }
    }

    #region 事件函数
    private void HandleCloseEvent()
    {
        SoundManager sm = LMMonoSingleton<SoundManager>.GetInstance();
        sm.PlaySound("13dao_BUTTON_CLOSE");

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Delete on an empty entry only plays the sound; otherwise the redraw leaves fewer than six
    /// digits, so no request is sent.
    /// </summary>
    private void HandleDelEvent()
    {
        SoundManager sm = LMMonoSingleton<SoundManager>.GetInstance();
        sm.PlaySound("13dao_BUTTON");

        if (mPasswordList != null &&
            mPasswordList.Count > 0)
        {
            mPasswordList.RemoveAt(mPasswordList.Count - 1);

            ShowPassword();
        }
    }

    private void HandleReInputEvent()
    {
        SoundManager sm = LMMonoSingleton<SoundManager>.GetInstance();
        sm.PlaySound("13dao_BUTTON");

        // Slots are blanked directly instead of through ShowPassword, with the same visible
        // result.
        mPasswordList.Clear();
        for (int i = 0; i < mNumText.Length; i++) 
        {
            mNumText[i].text = string.Empty;
        }
    }

    /// <summary>
    /// Button index 0 enters 1, and each following index enters the next digit, up to index 8
    /// entering 9; index 9 enters 0.
    /// </summary>
    private void HandleNum0Event()
    {
        SoundManager sm = LMMonoSingleton<SoundManager>.GetInstance();
        sm.PlaySound("13dao_BUTTON");

        // A seventh press is ignored after the sound plays, which also prevents a second join
        // request for the same six digits.
        if (mPasswordList.Count >= 6)
        {
            return;
        }
        mPasswordList.Add("1");
        ShowPassword();
    }
    private void HandleNum1Event()
    {
        SoundManager sm = LMMonoSingleton<SoundManager>.GetInstance();
        sm.PlaySound("13dao_BUTTON");

        if (mPasswordList.Count >= 6)
        {
            return;
        }
        mPasswordList.Add("2");
        ShowPassword();
    }
    private void HandleNum2Event()
    {
        SoundManager sm = LMMonoSingleton<SoundManager>.GetInstance();
        sm.PlaySound("13dao_BUTTON");

        if (mPasswordList.Count >= 6)
        {
            return;
        }
        mPasswordList.Add("3");
        ShowPassword();
    }
    private void HandleNum3Event()
    {
        SoundManager sm = LMMonoSingleton<SoundManager>.GetInstance();
        sm.PlaySound("13dao_BUTTON");

        if (mPasswordList.Count >= 6)
        {
            return;
        }
        mPasswordList.Add("4");
        ShowPassword();
    }
    private void HandleNum4Event()
    {
        SoundManager sm = LMMonoSingleton<SoundManager>.GetInstance();
        sm.PlaySound("13dao_BUTTON");

        if (mPasswordList.Count >= 6)
        {
            return;
        }
        mPasswordList.Add("5");
        ShowPassword();
    }
    private void HandleNum5Event()
    {
        SoundManager sm = LMMonoSingleton<SoundManager>.GetInstance();
        sm.PlaySound("13dao_BUTTON");

        if (mPasswordList.Count >= 6)
        {
            return;
        }
        mPasswordList.Add("6");
        ShowPassword();
    }
    private void HandleNum6Event()
    {
        SoundManager sm = LMMonoSingleton<SoundManager>.GetInstance();
        sm.PlaySound("13dao_BUTTON");

        if (mPasswordList.Count >= 6)
        {
            return;
        }
        mPasswordList.Add("7");
        ShowPassword();
    }
    private void HandleNum7Event()
    {
        SoundManager sm = LMMonoSingleton<SoundManager>.GetInstance();
        sm.PlaySound("13dao_BUTTON");

        if (mPasswordList.Count >= 6)
        {
            return;
        }
        mPasswordList.Add("8");
        ShowPassword();
    }
    private void HandleNum8Event()
    {
        SoundManager sm = LMMonoSingleton<SoundManager>.GetInstance();
        sm.PlaySound("13dao_BUTTON");

        if (mPasswordList.Count >= 6)
        {
            return;
        }
        mPasswordList.Add("9");
        ShowPassword();
    }
    private void HandleNum9Event()
    {
        SoundManager sm = LMMonoSingleton<SoundManager>.GetInstance();
        sm.PlaySound("13dao_BUTTON");

        if (mPasswordList.Count >= 6)
        {
            return;
        }
        mPasswordList.Add("0");
        ShowPassword();
    }
    #endregion
}

/*
 * Shows the end-of-session result panel. SetDisplay fills one TeenPattiResultItem row per player
 * record, hides unused rows and activates the panel. The leave button switches the state machine
 * to CStateHome, and button listeners are added on enable and removed on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using com.CalriTia.StateMachine;


public class TeenPattiResult : MonoBehaviour
{
    [SerializeField] private TeenPattiResultItem[] mTeenPattiResultItemArray;
    [SerializeField] private Image mImageRoot;
    
    [SerializeField] private Button mShareButton;
    [SerializeField] private Button mLeaveButton;

    private void Start()
    {

    }
    private void OnEnable()
    {
        mShareButton.onClick.AddListener(HandleShareEvent);
        mLeaveButton.onClick.AddListener(HandleLeaveEvent);
    }
    private void OnDisable()
    {
        mShareButton.onClick.RemoveListener(HandleShareEvent);
        mLeaveButton.onClick.RemoveListener(HandleLeaveEvent);
    }
    private void OnDestroy()
    {
        for (int i = 0; i < mTeenPattiResultItemArray.Length; i++)
        {
            mTeenPattiResultItemArray[i] = null;
        }
        mTeenPattiResultItemArray = null;
        mImageRoot = null;
        mShareButton = null;
        mLeaveButton = null;
    }

    /// <summary>
    /// Rows beyond the record count are hidden, and records beyond the row count are not shown.
    /// With 5 rows and 3 records, only rows 0 to 2 show.
    /// </summary>
    public void SetDisplay(TeenPattiProto.PlayerGameRecord[] szRecordList)
    {
        for (int i = 0; i < mTeenPattiResultItemArray.Length; i++)
        {
            if (i < szRecordList.Length)
            {
                mTeenPattiResultItemArray[i].gameObject.SetActive(true);
                mTeenPattiResultItemArray[i].SetDisplay(szRecordList[i]);
            }
            else
            {
                mTeenPattiResultItemArray[i].gameObject.SetActive(false);
            }
        }
        gameObject.SetActive(true);
    }

    private void HandleShareEvent()
    {
    }

    private void HandleLeaveEvent()
    {
        CStateMachine.ChangeState("CStateHome", false);
    }
}

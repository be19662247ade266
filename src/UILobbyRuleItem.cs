/*
 * The item does not change its own highlight on click. It passes itself in the event args, and
 * calling Selected or UnSelected is left to whoever handles the event.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

/// <summary>
/// One game tab of the create-room and record panels; a click raises EVENT_GLOBAL_RULEITEM_SELECT.
/// </summary>
public class UILobbyRuleItem : MonoBehaviour
{
    [SerializeField]
    private Text mGameNameText;
    [SerializeField]
    private Image mSelectedImage;
    [SerializeField]
    private Button mButton;

    private GameDefineInfo mGameInfo;

    void OnEnable()
    {
        mButton.onClick.AddListener(HandleItemClickEvent);
    }

    void OnDisable()
    {
        mButton.onClick.RemoveListener(HandleItemClickEvent);
    }

    public void SetDisplay(GameDefineInfo gameInfo)
    {
        // Kept so that an event handler can read the chosen game back through GetGameInfo.
        mGameInfo = gameInfo;
        mGameNameText.text = gameInfo.name;
    }

    public GameDefineInfo GetGameInfo()
    {
        return mGameInfo;
    }

    public void Selected()
    {
        mSelectedImage.gameObject.SetActive(true);
    }

    public void UnSelected()
    {
        mSelectedImage.gameObject.SetActive(false);
    }

    private void HandleItemClickEvent()
    {
        SoundManager.GetInstance().PlaySound("13dao_BUTTON");
        EventArgs_RuleItemSelect args = new EventArgs_RuleItemSelect();
        args.mLobbyRuleItem = this;
        // GlobalEventNotify delivers synchronously, so the handlers run before this method
        // returns.
        GlobalEventNotify.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_RULEITEM_SELECT, args);
    }
}

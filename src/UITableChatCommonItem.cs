/*
 * One preset-phrase row. SetDisplay stores the phrase item and shows its localized text, looked up
 * by its loc id. A click sends the item's id as a text chat request and raises the global
 * close-chat event.
 */
using UnityEngine;
using UnityEngine.UI;
using LMGame;

public class UITableChatCommonItem : MonoBehaviour 
{
	[SerializeField] private Text mValueText = null;
	[SerializeField] private Button mValueButton = null;
    private ChatCommonItem mChatCommonItem = null;

	void Start () 
	{
	
	}
	
	void OnEnable()
	{
        mValueButton.onClick.AddListener(HandleItemClickEvent);
	}
	
	void OnDisable()
	{
        mValueButton.onClick.RemoveListener(HandleItemClickEvent);
	}

	void OnDestroy()
	{
        mValueText = null;
        mValueButton = null;
	}

	public void SetDisplay(ChatCommonItem chatCommonItem)
	{
        mChatCommonItem = chatCommonItem;
		if (null != mValueText)
		{
			// mLocID is cast to enLanguage, so it must be a key the localization manager knows.
			string strText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage)chatCommonItem.mLocID);
			mValueText.text = strText;
		}
	}

    void HandleItemClickEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

        // The id is sent, not the shown text. SetDisplay must have stored an item before the
        // button is clicked.
        LMMonoSingleton<ChatManager>.GetInstance().SendChatReq(ClientProto.enChatType.enChatType_Text, mChatCommonItem.mID.ToString());
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_CLOSE_CHAT, null);
    }
}

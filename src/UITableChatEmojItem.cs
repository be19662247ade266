/*
 * One emoji cell. SetDisplay stores the item and loads the sprite it names from the Emoj resources
 * folder. A click sends the item's id as an image chat request and raises the global close-chat
 * event.
 */
using UnityEngine;
using UnityEngine.UI;
using LMGame;

public class UITableChatEmojItem : MonoBehaviour 
{
    [SerializeField]
    private Image mValueImage = null;
    [SerializeField]
    private Button mValueButton = null;
    
    private ChatEmojItem mChatEmojItem = null;

    void Start()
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
        mValueImage = null;
        mValueButton = null;
    }

    public void SetDisplay(ChatEmojItem chatEmojItem)
    {
        mChatEmojItem = chatEmojItem;

        string strEmojName = mChatEmojItem.mEmojName;
        // A null or empty name skips loading and keeps the current sprite. A missing asset makes
        // Resources.Load return null, which clears the image's sprite.
        if (null != strEmojName && strEmojName.Length > 0)
        {
            Sprite tempSprite = Resources.Load("Emoj/" + strEmojName, typeof(Sprite)) as Sprite;
            mValueImage.sprite = tempSprite;
        }
    }

    void HandleItemClickEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound("13dao_BUTTON");

        // The emoji's id is sent rather than its name. SetDisplay must have run before a click.
        LMMonoSingleton<ChatManager>.GetInstance().SendChatReq(ClientProto.enChatType.enChatType_Image, mChatEmojItem.mID.ToString());
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SetEvent((int)GlobalEventDef.EVENT_GLOBAL_CLOSE_CHAT, null);
    }
}

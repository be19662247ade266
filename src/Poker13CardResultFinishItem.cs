/*
 * Fills one summary widget with a head sprite, a name, and rich-text win, loss and total lines.
 * The colours come from numbered GameConfig palette entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class Poker13CardResultFinishItem : MonoBehaviour 
{
	[SerializeField] private Image mHeadImage;
	[SerializeField] private Text mNameText;
	[SerializeField] private Text mWinText;
	[SerializeField] private Text mLoseText;
	[SerializeField] private Text mTotalText;

	void Start () 
	{
	
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}

	void OnDestroy()
	{
		mHeadImage = null;
		mNameText = null;
		mWinText = null;
		mLoseText = null;
		mTotalText = null;
	}

    public void SetDisplay(Poker13CardResultFinishItemData data)
    {
        // With no sprite supplied, the image keeps whatever sprite it already had and an error is
        // logged.
        if(null != data.mHeadSprite)
        {
            mHeadImage.sprite = data.mHeadSprite;
        }
        else
        {
            Debug.LogError("Head Icon Nees Proccess!!!");
        }
        
        mNameText.text = data.mName;
		// The count is in colour 13, followed by its label in colour 12.
		mWinText.text = "<color="+GameConfig.Get16Color(13)+">"+data.mWin+"</color><color="+GameConfig.Get16Color(12)+">胜</color>";
		mLoseText.text = "<color="+GameConfig.Get16Color(13)+">"+data.mLose+"</color><color="+GameConfig.Get16Color(12)+">负</color>";
        string strLastText = "<color=" + GameConfig.Get16Color(2) + ">总分：</color>";
        // The sign is written explicitly: -15 becomes "-15" in colour 8, while 0 and 20 become
        // "+0" and "+20" in colour 9.
        if (data.mTotleScore < 0)
        {
			strLastText += "<color="+GameConfig.Get16Color(8)+">-" + Mathf.Abs(data.mTotleScore) + "</color>";
        }
        else
        {
			strLastText += "<color="+GameConfig.Get16Color(9)+">+" + data.mTotleScore + "</color>";
        }

		mTotalText.text = strLastText;

		this.gameObject.SetActive(true);
    }
}

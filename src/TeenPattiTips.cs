/*
 * Shows a tip panel with the given text and returns a tween that raises the background alpha from
 * 0.8 to 1, so callers can chain or kill it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using com.CalriTia.StateMachine;

public class TeenPattiTips : MonoBehaviour
{
    [SerializeField]
    Image mBkgImage;

	[SerializeField]
	Text mTipsText;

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
		mBkgImage = null;
		mTipsText = null;
    }

    public Tweener SetDisplay(string strContent, float fDelayTime)
    {
        mTipsText.text = strContent;
        mBkgImage.color = new Color(1, 1, 1, 0.8f);
        gameObject.SetActive(true);

        // The delay is fDelayTime minus the 3-second fade: 5 gives a 2-second delay, so the fade
        // ends at 5 seconds.
        return mBkgImage.DOBlendableColor(new Color(1, 1, 1, 1), 3.0f).SetDelay(fDelayTime - 3.0f);
    }
}

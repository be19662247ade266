/*
 * Plays a staggered pop-in of the images in mPokerImageArray: every image is shrunk to zero, the
 * object is activated, then each scales to full size over mAnimationTime seconds, later indexes
 * starting later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using com.CalriTia.StateMachine;

public class TeenPattiUnOpenPoker : MonoBehaviour
{
    [SerializeField]
    Image[] mPokerImageArray;

    [SerializeField]
    float mAnimationTime = 0.5f;

    [SerializeField]
    float mAnimationInterval = 4.0f;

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
		for(int i=0; i< mPokerImageArray.Length; i++)
		{
			mPokerImageArray[i] = null;
		}

		mPokerImageArray = null;
    }

    public void PlayUnOpenPokerAnimation()
    {
        for(int i=0; i< mPokerImageArray.Length;i++)
        {
            // Scales are zeroed before the object is activated, so no image is drawn at full size
            // before its tween starts.
            mPokerImageArray[i].transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        }

        gameObject.SetActive(true);

        for (int i = 0; i < mPokerImageArray.Length; i++)
        {
            int iIndex = i;
            RectTransform mRectTransform = mPokerImageArray[i].rectTransform;
            // The delay is index divided by mAnimationInterval, so with the default 4.0 the images
            // start at 0, 0.25, 0.5 s and so on; a larger interval value gives a tighter stagger.
            // iIndex is a per-iteration copy so each completion callback activates its own image.
            mRectTransform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), mAnimationTime).SetDelay(i / mAnimationInterval).OnComplete(()=> { mPokerImageArray[iIndex].gameObject.SetActive(true); } );
        }
    }
}

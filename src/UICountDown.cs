using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The turn countdown: Reset starts again from mStartSeconds; the seconds left are shown until zero.
/// </summary>
public class UICountDown : MonoBehaviour
{
    public int mStartSeconds = 15;
    public Text mText;

    private float mLeft;

    public void Reset()
    {
        mLeft = mStartSeconds;
        mText.text = "" + mStartSeconds;
    }

    void Update()
    {
        if (mLeft <= 0)
        {
            return;
        }
        mLeft = Mathf.Max(0, mLeft - Time.deltaTime);
        mText.text = "" + (int)System.Math.Ceiling(mLeft);
    }
}

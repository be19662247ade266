using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short tip over the table, hidden again after a moment.
/// </summary>
public class UITableTips : MonoBehaviour
{
    [SerializeField]
    private Text mTipsText;

    public void SetDisplay(string strTips)
    {
        mTipsText.text = strTips;
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(Hide(2f));
    }

    IEnumerator Hide(float fTime)
    {
        yield return new WaitForSeconds(fTime);
        gameObject.SetActive(false);
    }
}

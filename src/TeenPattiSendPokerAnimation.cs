using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Deals one card to each target in turn, then hands its own GameObject to the callback.
/// </summary>
public class TeenPattiSendPokerAnimation : MonoBehaviour
{
    [SerializeField]
    Image mPokerImage;

    [SerializeField]
    float mAnimationTime = 0.2f;

    public void PlaySendCardAnimation(Transform[] targets, Action<GameObject> callback)
    {
        gameObject.SetActive(true);
        SendCard(targets, 0, callback);
    }

    // Null targets (the unused trailing slots) are skipped.
    private void SendCard(Transform[] targets, int iIndex, Action<GameObject> callback)
    {
        SetDefault();
        while (iIndex < targets.Length && targets[iIndex] == null)
        {
            iIndex++;
        }

        if (iIndex >= targets.Length)
        {
            if (callback != null)
            {
                callback(gameObject);
            }
            return;
        }

        mPokerImage.transform.DOMove(targets[iIndex].position, mAnimationTime).OnComplete(delegate ()
        {
            SendCard(targets, iIndex + 1, callback);
        });
    }

    public void SetDefault()
    {
        mPokerImage.transform.localPosition = Vector3.zero;
    }
}

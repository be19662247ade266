/*
 * Fills one result row from a player record. The name and head-icon URL come from the room member
 * whose chair matches the record, and score and thirdCount are written as text. The icon is
 * downloaded in Start, so it loads only if SetDisplay has set mUrl before Start runs. Later
 * SetDisplay calls update the texts but not the icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TeenPattiResultItem : MonoBehaviour
{
    [SerializeField] private Image mIconImage;
    [SerializeField] private Text mFaMaText;
    [SerializeField] private Text mNameText;
    [SerializeField] private Text mSetText;

    private string mUrl = string.Empty;

    private void Start()
    {
        if (mUrl != null && mUrl.Length > 0)
        {
            StartCoroutine(SetHeadICon(mUrl));
        }
    }
    private void OnEnable()
    {

    }
    private void OnDisable()
    {

    }
    private void OnDestroy()
    {
        mIconImage = null;
        mFaMaText = null;
        mNameText = null;
        mSetText = null;
    }

    /// <summary>
    /// Returns without touching any text if the actor info, room detail or member list is null. If
    /// no member sits on the chair, the name is blank and mUrl keeps its earlier value.
    /// </summary>
    public void SetDisplay(TeenPattiProto.PlayerGameRecord playerGameRecord)
    {
        int nChair = playerGameRecord.chair;
        int nScore = playerGameRecord.score;
        int nSet = playerGameRecord.thirdCount;
        string strName = string.Empty;
        ActorInfo actorInfo = ActorManager.GetInstance().GetActorInfo();
        if (actorInfo == null)
        {
            return;
        }
        ClientProto.RoomDetail roomDetail = LobbyManager.GetInstance().GetRoomDetail();
        if (roomDetail == null)
        {
            return;
        }
        ClientProto.RoomMember[] memberList = roomDetail.memberlist;
        if (memberList == null)
        {
            return;
        }
        for (int i = 0; i < memberList.Length; i++)
        {
            ClientProto.RoomMember roomMember = memberList[i];
            if (roomMember.chair == nChair)
            {
                strName = roomMember.name;
                mUrl = roomMember.icon;
                break;
            }
        }
        if (mNameText != null)
        {
            mNameText.text = strName;
        }
        if (mFaMaText != null)
        {
            mFaMaText.text = nScore.ToString();
        }
        if (mSetText != null)
        {
            mSetText.text = nSet.ToString();
        }
    }

    /// <summary>
    /// On a download error the error is logged and the image is left unchanged. Otherwise the image
    /// is loaded into a texture and wrapped in a sprite that covers the whole texture with a
    /// centred pivot.
    /// </summary>
    private IEnumerator SetHeadICon(string strUrl)
    {
        using var getHeadIcon = new WWW(strUrl);
        yield return getHeadIcon;
        if (!string.IsNullOrEmpty(getHeadIcon.error))
        {
            Debug.LogError("SetHeadICon : " + getHeadIcon.error);
            yield break;
        }
        Texture2D tex = new Texture2D(94, 94, TextureFormat.ARGB32, false);
        getHeadIcon.LoadImageIntoTexture(tex);
        mIconImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        yield break;
    }
}

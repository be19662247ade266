/*
 * Drives the lobby screen. It chooses between a resume button and a create button depending on
 * whether the server reports an existing room, and it shows an offline indicator. Clicking a
 * button plays the button sound and opens the matching lobby sub-panel. The room choice is made
 * once in Start from the cached notify body, then again on every current-room event. Button
 * listeners and global event subscriptions are added in OnEnable and removed in OnDisable, so
 * disabling and re-enabling the object never registers a handler twice.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

public class UILobby : MonoBehaviour {
	[SerializeField]
	private Button mResumeButton = null;
	[SerializeField]
	private Button mJoinButton = null;
	[SerializeField]
	private Button mCreateButton = null;
	[SerializeField]
	private Button mSettingButton = null;
	[SerializeField]
	private Button mAboutButton = null;
	[SerializeField]
	private Button mAddCardButton = null;
	[SerializeField]
	private UILobbyHead mLobbyHead = null;
	[SerializeField]
	private Button mShareButton = null;
	[SerializeField]
	private Button mInviteButton = null;
	[SerializeField]
	private Button mScoresButton = null;
	[SerializeField]
	private Button mShopButton = null;
	[SerializeField]
	private UILobbyEnterRoom mLobbyEnterRoom = null;
	[SerializeField]
	private UILobbyInvitation mLobbyInvitation = null;
	[SerializeField]
	private UILobbyRecord mLobbyRecord = null;
	[SerializeField]
	private UILobbySetting mLobbySetting = null;
	[SerializeField]
	private UILobbyShare mLobbyShare = null;
	[SerializeField]
	private UILobbyShop mLobbyShop = null;
	[SerializeField]
	private UILobbyCreateRoom mLobbyCreateRoom = null;
	[SerializeField]
	private UILobbyAbout mLobbyAbout = null;

	[SerializeField]
	private Button mReTryButton = null;

	[SerializeField]
	private GameObject mObj = null;
	
	// Use this for initialization
	void Start () {
		// Reads the current-room body cached by ActorManager. A null body is treated the same as
		// no room, so the create button is shown instead of resume.
		SC_CMD_NOTIFY_CURROOM_body notifyCurRoomBody = LMMonoSingleton<ActorManager>.GetInstance().GetNotifyCurRoomBody();
		if(notifyCurRoomBody != null && notifyCurRoomBody.existroom){
			// Clears the flag on the shared cached body after reading it. A later Start that reads
			// the same object therefore shows create instead of resume.
			notifyCurRoomBody.existroom = false;
			mResumeButton.gameObject.SetActive(true);
			mCreateButton.gameObject.SetActive(false);
		}else{
			mResumeButton.gameObject.SetActive(false);
			mCreateButton.gameObject.SetActive(true);
		}
		// The head panel is optional and is skipped when unassigned.
		if (mLobbyHead != null) {
			mLobbyHead.SetDisplay();
		}
		//播放背景音乐
		SoundManager.GetInstance ().PlayBG ("TeenPatti_bg_music");
	}

	/// <summary>
	/// Each subscription made here is undone in OnDisable. The handlers are passed as the same
	/// method groups in both places so that RemoveListener and UnSubscribeEvent can match them.
	/// </summary>
	void OnEnable(){
		//订阅事件
		GlobalEventNotify.GetInstance().SubscribeEvent ((int)GlobalEventDef.EVENT_GLOBAL_NOTIFY_CURROOM, HandleNotifyCurRoomEvent);

		GlobalEventNotify.GetInstance().SubscribeEvent ((int)GlobalEventDef.EVENT_GLOBAL_OFFLINE, HandleOfflineEvent);

		mResumeButton.onClick.AddListener (HandleResumeEvent);
		mJoinButton.onClick.AddListener (HandleJoinRoomEvent);
		mCreateButton.onClick.AddListener (HandleCreateEvent);
		mSettingButton.onClick.AddListener (HandleSettingEvent);
		mAboutButton.onClick.AddListener (HandleAboutEvent);
		mAddCardButton.onClick.AddListener (HandleAddCardEvent);
		mShareButton.onClick.AddListener (HandleShareEvent);
		mInviteButton.onClick.AddListener (HandleInviteEvent);
		mScoresButton.onClick.AddListener (HandleScoresEvent);
		mShopButton.onClick.AddListener (HandleShopEvent);
		// Only the retry button is null-checked. The other buttons are used without checks, so
		// they must be assigned in the inspector.
		if (mReTryButton != null) {
			mReTryButton.onClick.AddListener(HandleBackLoginEvent);
		}
	}

	/// <summary>
	/// Calls GetInstanceWithoutCreate rather than GetInstance and skips unsubscribing when it
	/// returns null, so it does not matter whether the notifier is torn down before this object.
	/// </summary>
	void OnDisable(){
		//退订事件
		if(GlobalEventNotify.GetInstanceWithoutCreate() != null){
			GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent ((int)GlobalEventDef.EVENT_GLOBAL_NOTIFY_CURROOM, HandleNotifyCurRoomEvent);

			GlobalEventNotify.GetInstanceWithoutCreate().UnSubscribeEvent ((int)GlobalEventDef.EVENT_GLOBAL_OFFLINE, HandleOfflineEvent);
		}

		mResumeButton.onClick.RemoveListener (HandleResumeEvent);
		mJoinButton.onClick.RemoveListener (HandleJoinRoomEvent);
		mCreateButton.onClick.RemoveListener (HandleCreateEvent);
		mSettingButton.onClick.RemoveListener (HandleSettingEvent);
		mAboutButton.onClick.RemoveListener (HandleAboutEvent);
		mAddCardButton.onClick.RemoveListener (HandleAddCardEvent);
		mShareButton.onClick.RemoveListener (HandleShareEvent);
		mInviteButton.onClick.RemoveListener (HandleInviteEvent);
		mScoresButton.onClick.RemoveListener (HandleScoresEvent);
		mShopButton.onClick.RemoveListener (HandleShopEvent);
		if (mReTryButton != null) {
			mReTryButton.onClick.RemoveListener(HandleBackLoginEvent);
		}
	}

	/// <summary>
	/// Drops the serialized panel and button references when the lobby is destroyed.
	/// </summary>
	void OnDestroy(){
		mResumeButton = null;
		mJoinButton = null;
		mSettingButton = null;
		mAboutButton = null;
		mCreateButton = null;
		mAddCardButton = null;
		mLobbyHead = null;
		mLobbyCreateRoom = null;
		mLobbyEnterRoom = null;
		mLobbyInvitation = null;
		mLobbyRecord = null;
		mLobbySetting = null;
		mLobbyShare = null;
		mLobbyShop = null;
		mLobbyAbout = null;
	}

	/// <summary>
	/// Casts the args to EventArgs_Offline without a check. mObj is shown while bOffLine is true
	/// and hidden once it is false.
	/// </summary>
	private void HandleOfflineEvent(int iEventID, object args){
		EventArgs_Offline eventArgsTemp = (EventArgs_Offline)args;
		mObj.SetActive (eventArgsTemp.bOffLine);
	}

	/// <summary>
	/// Repeats the resume/create choice from Start on each server notification. Unlike Start, it
	/// does not clear existroom on the body it receives.
	/// </summary>
	private void HandleNotifyCurRoomEvent(int iEventID, object args){
		EventArgs_NotifyCurRoom eventArgsTemp = (EventArgs_NotifyCurRoom)args;
		if(eventArgsTemp.mBody.existroom){
			mResumeButton.gameObject.SetActive(true);
			mCreateButton.gameObject.SetActive(false);
		}else{
			mResumeButton.gameObject.SetActive(false);
			mCreateButton.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Bound to the optional retry button. It switches the state machine to the named state, the
	/// same target the settings panel's logout uses.
	/// </summary>
	private void HandleBackLoginEvent(){
		com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateLogo", false);
	}
	
	/// <summary>
	/// Sends a join request for the first room in the cached room list and ignores any further
	/// entries. With an empty list, the click only plays the sound.
	/// </summary>
	private void HandleResumeEvent(){
		SoundManager.GetInstance ().PlaySound ("TeenPatti_game_button");
		SC_CMD_NOTIFY_CURROOM_body body = LMMonoSingleton<ActorManager>.GetInstance().GetNotifyCurRoomBody();
		ClientProto.RoomDetail[] roomlist = body.roomlist;
		if (roomlist.Length > 0) {
			LobbyManager.GetInstance ().SendJoinRoomReq (roomlist [0].roomid);
		}
	}
	
	/// <summary>
	/// Each panel handler plays the button sound first, then opens its panel only if that panel
	/// reference is assigned.
	/// </summary>
	private void HandleCreateEvent(){
		SoundManager.GetInstance ().PlaySound ("TeenPatti_game_button");
		if (mLobbyCreateRoom != null) {
			mLobbyCreateRoom.OpenCreateRoom();
		}
	}
	
	private void HandleJoinRoomEvent(){
		SoundManager.GetInstance ().PlaySound ("TeenPatti_game_button");
		if (mLobbyEnterRoom != null) {
			mLobbyEnterRoom.SetDisplay();
		}
	}
	
	private void HandleSettingEvent(){
		SoundManager.GetInstance ().PlaySound ("TeenPatti_game_button");
		if (mLobbySetting != null) {
			mLobbySetting.SetDisplay();
		}
	}
	
	private void HandleAboutEvent(){
		SoundManager.GetInstance ().PlaySound ("TeenPatti_game_button");
		if (mLobbyAbout != null) {
			mLobbyAbout.SetDisplay();
		}
	}
	
	/// <summary>
	/// The add-card button and the shop button both open the same shop panel.
	/// </summary>
	private void HandleAddCardEvent(){
		SoundManager.GetInstance ().PlaySound ("TeenPatti_game_button");
		if (mLobbyShop != null) {
			mLobbyShop.SetDisplay();
		}
	}

	private void HandleShopEvent(){
		SoundManager.GetInstance ().PlaySound ("TeenPatti_game_button");
		if (mLobbyShop != null) {
			mLobbyShop.SetDisplay();
		}
	}

	private void HandleScoresEvent(){
		SoundManager.GetInstance ().PlaySound ("TeenPatti_game_button");
		if (mLobbyRecord != null) {
			mLobbyRecord.SetDisplay();
		}
	}
	
	private void HandleInviteEvent(){
		SoundManager.GetInstance ().PlaySound ("TeenPatti_game_button");
		if (mLobbyInvitation != null) {
			mLobbyInvitation.SetDisplay();
		}
	}
	
	private void HandleShareEvent(){
		SoundManager.GetInstance ().PlaySound ("TeenPatti_game_button");
		if (mLobbyShare != null) {
			mLobbyShare.SetDisplay();
		}
	}
}

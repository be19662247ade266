/*
 * Settings panel that stores the sound and music switches in PlayerPrefs and can close itself or
 * log out. Each setting has a pair of buttons, and only one of the pair is active, showing the
 * current state. Clicking the visible button flips the stored value and swaps the pair. A stored
 * value above zero means off, while zero or a missing key means on, so both start enabled on a
 * fresh install. Music changes also stop or restart the background track immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILobbySetting : MonoBehaviour {
	[SerializeField]
	private Button mCloseButton = null;
	[SerializeField]
	private Button mSoundOnButton = null;
	[SerializeField]
	private Button mSoundOffButton = null;
	[SerializeField]
	private Button mMusicOnButton = null;
	[SerializeField]
	private Button mMusicOffButton = null;
	[SerializeField]
	private Toggle mLanguage1Toggle = null;
	[SerializeField]
	private Toggle mLanguage2Toggle = null;
	[SerializeField]
	private Button mLogoutButton = null;
	// Use this for initialization
	void Start () {
		// Example: with the key absent, the default 0 is not above 0, so bSoundOn is true and the
		// on button is shown.
		bool bSoundOn = PlayerPrefs.GetInt (GameConfig.SETTING_SOUND_ON, 0) > 0 ? false : true;
		if (bSoundOn) {
			mSoundOnButton.gameObject.SetActive(true);
			mSoundOffButton.gameObject.SetActive(false);
		} else {
			mSoundOnButton.gameObject.SetActive(false);
			mSoundOffButton.gameObject.SetActive(true);
		}
		bool bMusicOn = PlayerPrefs.GetInt (GameConfig.SETTING_MUSIC_ON, 0) > 0 ? false : true;
		if (bMusicOn) {
			mMusicOnButton.gameObject.SetActive(true);
			mMusicOffButton.gameObject.SetActive(false);
		} else {
			mMusicOnButton.gameObject.SetActive(false);
			mMusicOffButton.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Listeners added here are removed in OnDisable, so closing and reopening the panel keeps one
	/// handler per button.
	/// </summary>
	void OnEnable(){
		mCloseButton.onClick.AddListener (HandleCloseEvent);
		mSoundOnButton.onClick.AddListener (HandleSoundOnEvent);
		mSoundOffButton.onClick.AddListener (HandleSoundOffEvent);
		mMusicOnButton.onClick.AddListener (HandleMusicOnEvent);
		mMusicOffButton.onClick.AddListener (HandleMusicOffEvent);
		mLanguage1Toggle.onValueChanged.AddListener (HandleValueChanged1Event);
		mLanguage2Toggle.onValueChanged.AddListener (HandleValueChanged2Event);
		mLogoutButton.onClick.AddListener (HandleLogoutEvent);
	}
	
	void OnDisable(){
		mCloseButton.onClick.RemoveListener (HandleCloseEvent);
		mSoundOnButton.onClick.RemoveListener (HandleSoundOnEvent);
		mSoundOffButton.onClick.RemoveListener (HandleSoundOffEvent);
		mMusicOnButton.onClick.RemoveListener (HandleMusicOnEvent);
		mMusicOffButton.onClick.RemoveListener (HandleMusicOffEvent);
		mLanguage1Toggle.onValueChanged.RemoveListener (HandleValueChanged1Event);
		mLanguage2Toggle.onValueChanged.RemoveListener (HandleValueChanged2Event);
		mLogoutButton.onClick.RemoveListener (HandleLogoutEvent);
	}
	void OnDestroy(){
		mCloseButton = null;
		mSoundOnButton = null;
		mSoundOffButton = null;
		mMusicOnButton = null;
		mMusicOffButton = null;
		mLanguage1Toggle = null;
		mLanguage2Toggle = null;
		mLogoutButton = null;
	}
	public void SetDisplay(){
		this.gameObject.SetActive(true);
	}
	private void HandleValueChanged1Event(bool bSelect){
	}
	private void HandleValueChanged2Event(bool bSelect){
	}
	/// <summary>
	/// Leaves the lobby by switching the state machine to the named state, the same target as the
	/// lobby's retry button.
	/// </summary>
	private void HandleLogoutEvent(){
		com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateLogo", false);
	}
	private void HandleCloseEvent(){
		this.gameObject.SetActive(false);
	}
	/// <summary>
	/// Clicking the visible on button stores 1, which Start reads as off, and swaps to the off
	/// button.
	/// </summary>
	private void HandleSoundOnEvent(){
		PlayerPrefs.SetInt (GameConfig.SETTING_SOUND_ON, 1);
		mSoundOnButton.gameObject.SetActive(false);
		mSoundOffButton.gameObject.SetActive(true);
	}
	private void HandleSoundOffEvent(){
		PlayerPrefs.SetInt (GameConfig.SETTING_SOUND_ON, 0);
		mSoundOnButton.gameObject.SetActive(true);
		mSoundOffButton.gameObject.SetActive(false);
	}
	/// <summary>
	/// Stores 1 (off), swaps the pair, and stops the background music at once.
	/// </summary>
	private void HandleMusicOnEvent(){
		PlayerPrefs.SetInt (GameConfig.SETTING_MUSIC_ON, 1);
		mMusicOnButton.gameObject.SetActive(false);
		mMusicOffButton.gameObject.SetActive(true);
		SoundManager.GetInstance ().StopBG ();
	}
	/// <summary>
	/// Stores 0 (on) and restarts the same background track that the lobby plays in its Start.
	/// </summary>
	private void HandleMusicOffEvent(){
		PlayerPrefs.SetInt (GameConfig.SETTING_MUSIC_ON, 0);
		mMusicOnButton.gameObject.SetActive(true);
		mMusicOffButton.gameObject.SetActive(false);
		SoundManager.GetInstance ().PlayBG ("TeenPatti_bg_music");
	}
}

/*
 * Loads every AudioClip under the AudioCilp resources folder into a lookup by name and plays clips
 * through two AudioSources found on this object or its parents: the first for looping background
 * music, the second for one-shot sounds. Init has to run before the play and stop methods. Mute
 * state is read from player preferences on each call, so a changed setting takes effect on the
 * next play or BGMude call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : LMMonoSingleton<SoundManager>
{
	private Dictionary<string, AudioClip> mSoundDictionary;
	UnityEngine.AudioSource[] mAudioSourcesArray;

	private UnityEngine.AudioSource mBgAudioSource;
	private UnityEngine.AudioSource mSoundAudioSource;

	public void Init()
	{
		mSoundDictionary = new Dictionary<string, AudioClip>();
		var audioClip = Resources.LoadAll<AudioClip>("AudioCilp");
		for(var i = 0;i < audioClip.Length;++i)
		{
			try
			{
				// Dictionary.Add throws on a duplicate clip name; the exception is logged and the
				// first clip with that name is kept.
				mSoundDictionary.Add(audioClip[i].name, audioClip[i]);
			}
			catch(System.Exception e)
			{
				UnityEngine.Debug.Log(e);
			}
		}

		// GetComponentsInParent includes this object itself; at least two sources are needed, and
		// their order decides which one plays music.
		mAudioSourcesArray = transform.GetComponentsInParent<UnityEngine.AudioSource>();
		mBgAudioSource = mAudioSourcesArray[0];
		mSoundAudioSource = mAudioSourcesArray[1];
	}

	void OnDestroy()
	{

	}

	public void BGMude()
	{
		int iMusicOn = PlayerPrefs.GetInt(GameConfig.SETTING_MUSIC_ON, 0);
		// The key is inverted, as the settings panel stores it: 0 (the default) means unmuted.
		mBgAudioSource.mute = (iMusicOn == 0) ? false : true;
	}

	public void PlayBG(string bgName)
	{
		int iMusicOn = PlayerPrefs.GetInt(GameConfig.SETTING_MUSIC_ON, 0);
		// Before Init the dictionary is null and the call returns without playing.
		if (mSoundDictionary == null)
		{
			return;
		}
		if (mSoundDictionary.ContainsKey(bgName))
		{
			mBgAudioSource.clip = mSoundDictionary[bgName];
			mBgAudioSource.loop = true;
			// Mute is taken from the music setting at the moment playback starts.
			mBgAudioSource.mute = (iMusicOn == 0) ? false : true;
			mBgAudioSource.Play();
		}
		else
		{
			Debug.LogError("bgName : " + bgName+" is not exist !!!");
		}
	}

	public void StopBG()
	{
		mBgAudioSource.Stop();
	}

	/// <summary>
	/// Plays on a source supplied by the caller, so this sound can overlap the shared one.
	/// </summary>
	public void PlaySound(UnityEngine.AudioSource player, string soundName)
	{
		int iSoundOn = PlayerPrefs.GetInt(GameConfig.SETTING_SOUND_ON, 0);
		if (mSoundDictionary.ContainsKey(soundName))
		{
			player.clip = mSoundDictionary[soundName];
			player.loop = false;
			// Inverted like the music key: 0 (the default) means unmuted.
			player.mute = (iSoundOn > 0)? true : false;
			player.Play();
		}
		else
		{
			Debug.LogError("soundName : " + soundName + " is not exist !!!");
		}
	}

	public void PlaySound(string soundName)
	{
		int iSoundOn = PlayerPrefs.GetInt(GameConfig.SETTING_SOUND_ON, 0);
		// Reusing the shared source replaces any sound still playing on it.
		if (mSoundDictionary.ContainsKey(soundName))
		{
			mSoundAudioSource.clip = mSoundDictionary[soundName];
			mSoundAudioSource.loop = false;
			mSoundAudioSource.mute = (iSoundOn > 0)? true : false;
			mSoundAudioSource.Play();
		}
		else
		{
			Debug.LogError("soundName : " + soundName + " is not exist !!!");
		}
	}
}

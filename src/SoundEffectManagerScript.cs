using UnityEngine;

/// <summary>
/// Outlives scene loads like GameManager, so the last scene's music can be stopped by the next one.
/// Music and effects sound only while "IsMusicSoundOn" and "IsEffectSoundOn" are 1 (missing means on).
/// </summary>
public class SoundEffectManagerScript : MonoBehaviour {
	public static SoundEffectManagerScript Instance;

	public AudioSource MenuMusicSource;
	public AudioSource GameMusicSource;
	public AudioSource EffectsSource;

	public AudioClip menuMusic;
	public AudioClip gameMusic;
	public AudioClip buttonClickEffect;
	public AudioClip gongEffect;
	public AudioClip timerEffect;
	public AudioClip[] effects;

	void Awake() {
		if (Instance != null && Instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			Instance = this;
		}
		DontDestroyOnLoad (this.gameObject);
	}

	public void PlayMenuMusic() {
		PlayMusic (MenuMusicSource, menuMusic);
	}

	public void StopMenuMusic() {
		MenuMusicSource.Stop ();
	}

	public void PlayGameMusic() {
		PlayMusic (GameMusicSource, gameMusic);
	}

	public void StopGameMusic() {
		GameMusicSource.Stop ();
	}

	private void PlayMusic(AudioSource source, AudioClip clip) {
		if (PlayerPrefs.GetInt ("IsMusicSoundOn", 1) == 1) {
			source.clip = clip;
			source.loop = true;
			source.Play ();
		}
	}

	public void PlaySpecificEffect(int index, bool loop) {
		PlayEffect (effects [index], loop);
	}

	public void PlayRandomEffect() {
		PlayEffect (effects [Random.Range (0, effects.Length)], false);
	}

	public void PlayButtonClickEffect() {
		PlayEffect (buttonClickEffect, false);
	}

	public void PlayGongEffect() {
		PlayEffect (gongEffect, false);
	}

	// Called on every physics step of a bonus level, so the clip only starts when it is not playing.
	public void PlayTimerEffect() {
		if (!(EffectsSource.isPlaying && EffectsSource.clip == timerEffect)) {
			PlayEffect (timerEffect, false);
		}
	}

	private void PlayEffect(AudioClip clip, bool loop) {
		if (PlayerPrefs.GetInt ("IsEffectSoundOn", 1) == 1) {
			EffectsSource.clip = clip;
			EffectsSource.loop = loop;
			EffectsSource.Play ();
		}
	}

	public void StopAllEffects() {
		EffectsSource.Stop ();
	}

	public void EnableDisableMusicSounds(bool isOn) {
		PlayerPrefs.SetInt ("IsMusicSoundOn", isOn ? 1 : 0);
	}

	public void EnableDisableEffectSounds(bool isOn) {
		PlayerPrefs.SetInt ("IsEffectSoundOn", isOn ? 1 : 0);
	}
}

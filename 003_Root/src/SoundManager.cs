using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// The type Sound.
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// The instance of the script in the current scene.
    /// We cannot have two scripts of the same type in the same scene.
    /// </summary>
    public static SoundManager Get
    {
        get;
        set;
    }

    /// <summary>
    /// A reference to our background music source.
    /// </summary>
    public AudioSource AudioMusic;

    /// <summary>
    /// A reference to our FX source.
    /// </summary>
    public AudioSource AudioFx;

    /// <summary>
    /// The current volume.
    /// </summary>
    public float AudioMusicVolume;

    /// <summary>
    /// The current volume.
    /// </summary>
    public float AudioFxVolume;

    /// <summary>
    /// A reference to our list of music clips.
    /// </summary>
    [Space(20)]
    public List<AudioClip> Clips;

    /// <summary>
    /// A reference to our list of sound clips.
    /// </summary>
    public List<AudioClip> Sounds;

    /// <summary>
    /// A reference to our list of animal sound clips.
    /// </summary>
    public List<AudioClip> AnimalSounds;

    public float FadeSpeed = 0.5f;

    /// <summary>
    /// The first SoundManager survives scene loads; a later one passes its music clip on to it and
    /// then destroys itself.
    /// </summary>
    void Awake()
    {
        if (Get != null)
        {
            // A copy with no clip, or with the same clip, leaves the current music playing.
            if (Get.AudioMusic.clip != AudioMusic.clip && AudioMusic.clip != null)
            {
                Get.ChangeMusicWithFade(AudioMusic.clip, -1);
            }

            Destroy(this.gameObject);
        }
        else
        {
            Get = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

	void Start () 
    {
        SetMusicVolume(Singleton<DataManager>.Get.LoadGameVolumes(e_GameVolumes.VOLUME_MUSIC));
        SetFXVolume(Singleton<DataManager>.Get.LoadGameVolumes(e_GameVolumes.VOLUME_FX));
	}

    public void ChangeMusicWithFade(AudioClip _clip, float _fadeSpeed = -1)
    {
        // -1 means use FadeSpeed, 0.5 seconds by default.
        if (_fadeSpeed == -1)
        {
            _fadeSpeed = FadeSpeed;
        }

        // Fades the music to silence, swaps the clip, then fades back up to the stored volume, so
        // a change takes twice the fade time.
        AudioMusic.DOFade(0, _fadeSpeed).OnComplete(() =>
        {
            AudioMusic.clip = _clip;
            AudioMusic.Play();

            AudioMusic.DOFade(AudioMusicVolume, _fadeSpeed);
        });
    }

    public void ChangeMusicWithFade(string musicName, float _fadeSpeed = -1)
    {
        if (_fadeSpeed == -1)
        {
            _fadeSpeed = FadeSpeed;
        }

        // Find returns null when no clip has this name, and the name check below then throws.
        AudioClip _clip = Clips.Find(item => item.name == musicName);

        // Asking for the music already playing does nothing, so the track does not restart.
        if (_clip.name == AudioMusic.clip.name)
            return;

        AudioMusic.DOFade(0, _fadeSpeed).OnComplete(() =>
        {
            AudioMusic.clip = _clip;
            AudioMusic.Play();

            AudioMusic.DOFade(AudioMusicVolume, _fadeSpeed);
        });
    }

    public void PlaySound(e_Sound _eSound)
    {
        // The enum value is used as the list index, so the order of Sounds must match e_Sound.
        AudioFx.PlayOneShot(Sounds[(int)_eSound]);
    }

    public void PlayAnimalSound(e_AnimalSound _eSound)
    {
        // The order of AnimalSounds must match e_AnimalSound.
        AudioFx.PlayOneShot(AnimalSounds[(int)_eSound]);
    }

    public void SetMusicVolume(float _level)
    {
        AudioMusicVolume = _level;
        AudioMusic.volume = AudioMusicVolume;

        // Every volume change is saved, including the one made in Start from the saved value.
        Singleton<DataManager>.Get.SaveGameVolumes(e_GameVolumes.VOLUME_MUSIC, AudioMusic.volume);
    }

    public void SetFXVolume(float _level)
    {
        AudioFxVolume = _level;
        AudioFx.volume = AudioFxVolume;

        Singleton<DataManager>.Get.SaveGameVolumes(e_GameVolumes.VOLUME_FX, AudioFx.volume);
    }
}

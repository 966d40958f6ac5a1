/*
 * Plays sound effects and music through one AudioSource kept on a single persistent object and
 * stores the mute choice in PlayerPrefs. Awake keeps the first instance across scene loads and
 * destroys any later copy. Start defaults the preference to unmuted and applies it. ToggleMute
 * flips the stored state, mirrors it into StatController's "SoundToggle" flag, raises
 * MuteStatusChanged and then mutes or unmutes the source.
 */
using UnityEngine;

/// <summary>
/// Sound Manager used for playing sound and music.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioClip instantiateClip;
    public AudioClip evolutionClip;
    public AudioClip newHeroClip;
    public AudioClip hitButton;
    public AudioClip getRubyClip;
    public AudioClip levelUpClip;
    public AudioClip guardianCallClip;
    public AudioClip guardianCallResultClip;
    public AudioClip slimeDungeonBgm;
    public AudioClip bossDefenseBgm;
    public AudioClip godBattleBgm;
    public AudioClip pvpLoungeBgm;
    public AudioClip attackCuteClip;
    public AudioClip damageClip;
    public AudioClip destroyClip;
    public AudioClip dragonClip;
    public AudioClip dragonFireClip;
    public AudioClip coinSoundClip;
    public AudioClip rubySoundClip;
    public AudioClip summonRareHero;

    public AudioClip[] mainBgmClip;

    private AudioSource audioSource;
    private const string MUTE_PREF_KEY = "MutePreference";
    private const int MUTED = 1;
    private const int UN_MUTED = 0;

    public delegate void OnMuteStatusChanged(bool isMuted);
    public static event OnMuteStatusChanged MuteStatusChanged;

    void Awake()
    {
        // The first instance wins; later copies, for example from reloading a scene that contains
        // one, are destroyed at once so Instance never changes.
        if (Instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // Writes an explicit unmuted value on first run so IsMuted reads a stored value rather
        // than a missing key.
        if (!PlayerPrefs.HasKey(MUTE_PREF_KEY))
        {
            PlayerPrefs.SetInt(MUTE_PREF_KEY, UN_MUTED);
        }

        SetMute(IsMuted());
    }

    void SetMute(bool isMuted)
    {
        audioSource.mute = isMuted;
    }

    public void PlaySound(AudioClip sound)
    {
        // PlayOneShot leaves the assigned clip alone, so effects play over the current music;
        // muting the shared source silences both.
        audioSource.PlayOneShot(sound);
    }

    public void PlayMusic(AudioClip music, bool loop = true)
    {
        // Replaces any music already playing on the source; loop defaults to true.
        audioSource.clip = music;
        audioSource.loop = loop;
        audioSource.Play();
    }

    public void PauseMusic()
    {
        audioSource.Pause();
    }

    public void ResumeMusic()
    {
        audioSource.UnPause();
    }

    public void Stop()
    {
        audioSource.Stop();
    }

    public bool IsMuted()
    {
        return PlayerPrefs.GetInt(MUTE_PREF_KEY) == MUTED;
    }

    /// <summary>
    /// The mute button event should call this method.
    /// </summary>
    public void ToggleMute()
    {
        // The new state is computed from PlayerPrefs rather than the AudioSource. "SoundToggle" is
        // stored inverted: 0 when muted, 1 when sound is on.
        bool isMuted = !IsMuted();
        if (isMuted)
        {
            PlayerPrefs.SetInt(MUTE_PREF_KEY, MUTED);
            StatController.instance.SetPrefs("SoundToggle", 0);

            if (MuteStatusChanged != null)
            {
                MuteStatusChanged(true);
            }

        }
        else
        {
            PlayerPrefs.SetInt(MUTE_PREF_KEY, UN_MUTED);
            StatController.instance.SetPrefs("SoundToggle", 1);

            if (MuteStatusChanged != null)
            {
                MuteStatusChanged(false);
            }

        }
        SetMute(isMuted);
    }
}

/*
 * Plays background music from one persistent object and mutes other sounds on request.
 * MusicService keeps its AudioSource in a static field so the static fade, start and stop methods
 * can reach it. Update picks a random clip whenever nothing plays, muteMusic is false and the app
 * settings enable music. SoundPreferences keeps a global mute flag and mutes AudioSources found in
 * the scene.
 */
using UnityEngine;

using Assets.MeldeBex.Application;
using Utils;
using System;

public class MusicService : MonoBehaviour
{
    #region Attributes

    /// <summary>
    /// Read by Update: while true no new track starts, but a playing track is not stopped by the
    /// flag alone.
    /// </summary>
    public static bool muteMusic;

    [Range(0f, 1f)]
    public float playbackVolume = 0.5f;
	public AudioClip[] backgroundMusicClips;
	/// <summary>
	/// Set in Awake and fetched again by Update if lost; the static methods need an instance to
	/// have run Awake first.
	/// </summary>
	private static AudioSource musicSource;
    private JalvariaApplication application;

    #endregion
    public MusicService() { }

    #region Methods

    private static Logger logger = new Logger(typeof(MusicService));

    public static float fadeTime = 1f;

    private void Awake()
	{
        musicSource = GetComponent<AudioSource>();
		DontDestroyOnLoad(this.gameObject);
        
	}

    /// <summary>
    /// Tweens the volume to 0 over fadeTime seconds and only then sets muteMusic. The clip keeps
    /// playing silently until it ends, and after that Update starts no new one.
    /// </summary>
    public static void fadeOut()
    {
        LeanTween.value(musicSource.gameObject, musicSource.volume, 0, fadeTime)
                    .setOnUpdate((float val) =>
                    {
                        musicSource.volume = val;
                    })
                    .setOnComplete(() =>
                    {
                        muteMusic = true;
                    });
        }

    /// <summary>
    /// Stops a running fade first, so a fade out's completion cannot mute the music again. Unmutes
    /// so Update may start a track during the fade; the tween rises to playbackVolume.
    /// </summary>
    public static void fadeIn()
    {
        LeanTween.cancel(musicSource.gameObject);
        muteMusic = false;
        LeanTween.value(musicSource.gameObject, musicSource.volume, musicSource.GetComponent<MusicService>().playbackVolume, fadeTime)
                    .setOnUpdate((float val) =>
                    {
                        musicSource.volume = val;
                    })
                    .setOnComplete(() =>
                    {

                    });
    }
    public static void startMusic()
    {
        muteMusic = false;
    }

    public static void stopMusic()
    {
        muteMusic = true;
        musicSource.Stop();
    }

    /// <summary>
    /// Needs at least one clip, and a new System.Random is made on each call. Volume is set to
    /// playbackVolume, so a track started after a fade out plays at full volume.
    /// </summary>
    void playNextSongRandomly()
    {
        System.Random rndSongPick = new System.Random();
        int rndNext = rndSongPick.Next(0, backgroundMusicClips.Length);
        logger.Debug(rndNext.ToString());

        musicSource.clip = backgroundMusicClips[rndNext];
        musicSource.Play();
        musicSource.volume = playbackVolume;

    }

	void Update() {

        if(musicSource == null)
        {
            logger.Debug("WARNING MUSIC SOURCE DISAPPEARED");
            musicSource = GetComponent<AudioSource>();
        }

        if (!musicSource.isPlaying && !muteMusic)
        {
            // The application is fetched only when a track is needed, and music also requires
            // appSettings.music to be true.
            GetJalvariaApplication();
            if (application != null && application.appSettings != null && application.appSettings.music == true)
            {
                playNextSongRandomly();
            }
        }
       
	}

    private void GetJalvariaApplication()
    {
        application = ApplicationHandler.GetJalvariaApplication();
    }

    #endregion

}

public class SoundPreferences
{
    public static bool soundGlobalMute = false;


    /// <summary>
    /// Mutes the AudioSource found on each GameObject or one of its parents, skipping objects
    /// tagged MusicService.
    /// </summary>
    public static void MuteSoundGlobally()
    {
        soundGlobalMute = true;
        
        GameObject[] objs = GameObject.FindObjectsOfType<GameObject>();

        foreach(GameObject obj in objs){

            if (obj.GetComponentInParent<AudioSource>() && !obj.tag.Equals("MusicService")){
                    obj.GetComponentInParent<AudioSource>().mute = true;
            }
        }
    }

    /// <summary>
    /// Only clears the flag; sources muted by MuteSoundGlobally are not unmuted here.
    /// </summary>
    public static void UnmuteSoundGlobally()
    {
        soundGlobalMute = false;
        
    }
}

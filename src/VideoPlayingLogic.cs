/*
 * Plays the spot game's video before the game. Start hides the question, game logic and timer
 * objects, stops the music, and plays the video named in the tweak values. When the player raises
 * its end event, OnEnd shows those objects again, restarts the music, starts the timer with the
 * spot game logic as its callback, starts the game-duration measurement, and then deactivates this
 * object.
 */
using UnityEngine;
using Assets.MeldeBex.Games.Timers;

public class VideoPlayingLogic : MonoBehaviour {
    public MediaPlayerCtrl scrMedia;

    public bool m_bFinish;

    GameObject questionLogicContainer, gameLogicContainer;
    public GameObject background;

    public GameTimer gameTimer;
    public Assets.MeldeBex.Games.SpotGame.GameLogicSpotGame gameLogicSpotGame;
    Assets.MeldeBex.Games.SpotGame.TweakValuesHereSpotGame tweakValuesHereSpotGame;
    
    void Start() {
        background.SetActive(false);
        MusicService.stopMusic();

        questionLogicContainer = GameObject.Find("QuestionLogicContainer");
        questionLogicContainer.SetActive(false);

        gameLogicContainer = GameObject.Find("GameLogicContainer");
        gameLogicContainer.SetActive(false);

        gameTimer = GameObject.Find("TimerContainer").GetComponent<GameTimer>();
        gameTimer.gameObject.SetActive(false);
        
        tweakValuesHereSpotGame = GameObject.Find("TweakValuesHere").GetComponent<Assets.MeldeBex.Games.SpotGame.TweakValuesHereSpotGame>();

        scrMedia.OnEnd += OnEnd;
        scrMedia.Load(tweakValuesHereSpotGame.nameOfVideoClip);
        scrMedia.Play();
        

        m_bFinish = false;
    }

    private void OnEnd() {
        background.SetActive(true);
        MusicService.startMusic();
        m_bFinish = true;
        
        questionLogicContainer.SetActive(true);
        gameLogicContainer.SetActive(true);
        gameTimer.gameObject.SetActive(true);

        // gameDuration is already in seconds. The tweak values' Awake converted it from
        // milliseconds, and Awake runs before Start.
        gameTimer.StartTimer(tweakValuesHereSpotGame.gameDuration, gameLogicSpotGame);

        MeasureGameAndBrandDuration.StartGameDuration();

        gameObject.SetActive(false);
    }
}

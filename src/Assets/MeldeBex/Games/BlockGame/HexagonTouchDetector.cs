/*
 * Turns touches on the board into a score. Each frame, when touching is allowed and the ad
 * collider is enabled, every touch is converted to world space. With no touches and
 * isCurrentlyDragging set, the mouse position is used instead. Each point is tested against all
 * registered hexagon colliders, and HexagonActor.PlayerChoseThis decides whether the hit was
 * correct. A correct hit adds the reward; a wrong one either uses up an active boost or subtracts
 * the penalty. After ten correct blocks the score goes to
 * GameStateControllerBlockGame.GoToQuestionScreen outside integration mode, or the "Perfekt!" text
 * is shown in integration mode.
 */
using System.Collections.Generic;
using Assets.MeldeBex.Games.Integration;
using Assets.MeldeBex.Utils;
using UnityEngine;
using Utils;
using Input = UnityEngine.Input;

namespace Assets.MeldeBex.Games.BlockGame {
    public class HexagonTouchDetector : MonoBehaviour {

        private List<Collider2D> hexagonColliders = new List<Collider2D>();
        private List<GameObject> hexagons = new List<GameObject>();
        private Collider2D adCollider;
        private SoundSystem soundService;
        private int totalPoints;
        private readonly string correctSound = "right_vs2";
        private readonly string[] wrongSounds = { "ice1", "ice2", "ice3" };
        private int amountOfCorrectlyChosenBlocks;
        /// <summary>
        /// Reused every frame as a buffer of up to ten world-space touch points.
        /// </summary>
        private Vector3[] touchPositions = new Vector3[10];
        private Collider2D[] touchedColliders;
        private int amountOfTouches;
        private bool isCurrentlyDragging;
        private TweakValuesHereBlockGame tweakValuesHereBlockGame;
        private bool touchingAllowed;
        private readonly string boostSound = "glue";
        private static Logger logger = new Logger(typeof(HexagonTouchDetector));

        private void Awake() {
            soundService = GameObject.Find("SoundHolder").GetComponent<SoundSystem>();
            totalPoints = 0;
            amountOfCorrectlyChosenBlocks = 0;
            adCollider = GetComponent<Collider2D>();
            // GameStateControllerBlockGame later turns this same collider off while the path is
            // revealed and back on afterwards, so touches are ignored during the reveal.
            adCollider.enabled = true;
            tweakValuesHereBlockGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereBlockGame>();
        }

        private void Start() {
            // In integration mode input starts locked until SetTouchingAllowed is called.
            if (tweakValuesHereBlockGame.isIntegration) {
                touchingAllowed = false;
            } else {
                touchingAllowed = true;
            }
        }

        internal void AddHexagonColliders(GameObject hexagon) {
            Collider2D hexagonCollider = hexagon.GetComponent<Collider2D>();
            hexagonCollider.enabled = true;
            hexagonColliders.Add(hexagonCollider);
            hexagons.Add(hexagon);
        }

        // Update is called once per frame
        void Update() {
            StopWatchClock.Stop();
            if (touchingAllowed && adCollider.enabled == true) {
                amountOfTouches = Input.touchCount;
                for (int i = 0; i < amountOfTouches; i++) {
                    Touch touch = Input.GetTouch(i);
                    touchPositions[i] = Camera.main.ScreenToWorldPoint(touch.position);
                }
                if (amountOfTouches == 0 && isCurrentlyDragging) {
                    amountOfTouches = 1;
                    touchPositions[0] = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                }
                if (amountOfTouches > 0) {
                    ActTouch(touchPositions, amountOfTouches);
                }
            }
        }

        /// <summary>
        /// Each touch point is checked against every collider, so one point can hit several
        /// overlapping hexagons. Points accumulate: with a penalty of 5 and no boost, four wrong
        /// hits from 0 give -20, which GoToQuestionScreen later sends to debrief.
        /// </summary>
        internal void ActTouch(Vector3[] touchPositions, int amountOfTouches) {
            for (int i = 0; i < amountOfTouches; i++) {
                foreach (Collider2D collider in hexagonColliders) {
                    if (collider.OverlapPoint(touchPositions[i])) {
                        HexagonActor choice = collider.GetComponent<HexagonActor>();
                        if (choice != null) {
                            if (choice.PlayerChoseThis(tweakValuesHereBlockGame)) {
                                soundService.PlaySoundEffect(correctSound);
                                totalPoints += tweakValuesHereBlockGame.correctBlockReward;
                                amountOfCorrectlyChosenBlocks++;
                            } else {
                                if (tweakValuesHereBlockGame.IsBoostActive) {
                                    soundService.PlaySoundEffect(boostSound);
                                    // A boost absorbs exactly one wrong hit: no points are lost
                                    // and the boost is switched off.
                                    tweakValuesHereBlockGame.IsBoostActive = false;
                                } else {
                                    soundService.PlaySoundEffect(wrongSounds[MathUtils.RandomInt(0, wrongSounds.Length - 1)]);
                                    totalPoints -= tweakValuesHereBlockGame.wrongBlockPenalty;
                                }
                            }
                            logger.Debug("Total points: " + totalPoints);
                        }
                    }
                }
            }
            // The check runs after all touches of the frame. Outside integration mode it also
            // locks input and the hexagon colliders so the handoff happens once; in integration
            // mode input stays on, so it repeats on later frames with touches.
            if (amountOfCorrectlyChosenBlocks >= 10) {
                if (!tweakValuesHereBlockGame.isIntegration) {
                    touchingAllowed = false;
                    setEnableHexagonCollider(false);
                    GetComponent<GameStateControllerBlockGame>().GoToQuestionScreen(totalPoints);
                } else {
                    GameObject.Find("Perfekt!").GetComponent<PerfectTextActor>().ShowText();
                }
            }
        }

        internal void SetTouchingAllowed() {
            touchingAllowed = true;
        }

        private void setEnableHexagonCollider(bool isEnabled) {
            foreach (Collider2D hexagonCollider in hexagonColliders) {
                hexagonCollider.enabled = isEnabled;
            }
        }

        internal int GetTotalPoints() {
            return totalPoints;
        }
    }
}

/*
 * Flips through TvSprites on two TV renderers, then swaps them for a question panel. TV1 shows
 * currentFrame and TV2 the frame after it, while the Animator stays frozen at speed 0 until
 * StartIntegration sets its speed. When TV1 steps past the last sprite, the counter resets, the
 * TVs and Animator are switched off and the question panel is shown; LeavingQuestionScreen
 * switches them back on and resets the answers.
 */
using System;
using Assets.MeldeBex.Games.QuestionScreen;
using Assets.MeldeBex.SpriteResizing;
using UnityEngine;

namespace Assets.MeldeBex.Games.Integration.SpotGame
{
    class CycleTvSprite : AbstractIntegrationStartListener, AnswerListenerInterface
    {
        public GameObject questionLogicContainer;
        public SpriteRenderer TV1;
        public SpriteRenderer TV2;
        public MakeSpriteFitScreen makeSpriteFitScreen;
        public Sprite[] TvSprites;
        int currentFrame;
        public Animator ac;
        private bool hasIntegrationStarted;
        public QuestionLogic questionLogic;

        [Range(0.1f, 0.7f)]
        public float speedofAnimation = 1f;

        // Use this for initialization
        void Awake()
        {
            currentFrame = 0;
            // TvSprites needs at least two entries for these two lookups.
            TV1.sprite = TvSprites[0];
            TV2.sprite = TvSprites[1];
            if (!hasIntegrationStarted)
            {
                ac.speed = 0;
            }

            questionLogic.setQuestionAnswerListener(this);


        }




        public void ChangeTv1Sprite()
        {
            currentFrame++;


            if (currentFrame <= TvSprites.Length - 1) { TV1.sprite = TvSprites[currentFrame]; }

            // Example with four sprites: the fourth call lifts currentFrame to 4, shows nothing
            // new and opens the question screen; Awake resets the frame to 0 and, once
            // StartIntegration has run, leaves the Animator speed as it is.
            if (currentFrame == TvSprites.Length)
            {
                Awake();

                ac.enabled = false;
                TV1.enabled = false;
                TV2.enabled = false;
                questionLogicContainer.SetActive(true);
            }
        }

        public void ChangeTv2Sprite()
        {

            // TV2 keeps its sprite while TV1 shows the last one, so no index past the array is
            // read.
            if (currentFrame == TvSprites.Length - 1)
            {
                return;
            }
            TV2.sprite = TvSprites[currentFrame + 1];

        }

        public override void StartIntegration()
        {
            ac.speed = speedofAnimation;
            hasIntegrationStarted = true;
        }

        // Update is called once per frame
        void Update()
        {
            makeSpriteFitScreen.Resize();
        }

        public void QuestionWasAnswered(bool wasQuestionAnsweredCorrectly)
        {
        }

        public void LeavingQuestionScreen()
        {
            ac.enabled = true;
            TV1.enabled = true;
            TV2.enabled = true;
            questionLogic.ResetAnswers();
            questionLogicContainer.SetActive(false);
        }
    }
}

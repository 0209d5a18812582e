using System.Collections.Generic;
using Assets.AppEntities;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Games.Integration.MatchMakingMemoryGame;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Utils;
using UnityEngine;
using Utils;

namespace Assets.MeldeBex.Games.MatchMakingMemoryGame
{
    /// <summary>
    /// The memory game: deals the cards, shows them all at the start, then takes them two at a time.
    /// Two cards of one pair stay uncovered; two different ones are a failed attempt and are covered
    /// again after a moment. When every pair is found, the pairing answer and the points go to the
    /// result. Outside integration mode Awake overwrites the inspector values with the server's.
    /// </summary>
    public class GameStateController : MonoBehaviour
    {
        public Material cardMaterial;
        public Material cardBackMaterial;
        public Mesh cardMesh;
        public Texture2D texture;
        public float distanceBetweenCards = 1.9f;
        public int rows = 4;

        public int cardAmount = 20;
        public float uncoveredAtStart = 2.5f;
        public float uncoveredAfterFail = 1.1f;
        public int freeTrials = 2;
        public int maxPoints = 200;
        public int extraTrialPenalty = 30;
        public int millisToAfterGame = 2000;
        public bool IsBoostActive;
        public bool isIntegration;
        public HandActorMMMG handActorMMMG;

        private List<CardController> cards = new List<CardController>();
        private CardController firstCard;
        private CardController secondCard;
        private bool userInteractionAllowed;
        private int amountOfPairs;
        private int foundPairs;
        private int totalAttempts;
        private int failedAttempts;
        private List<string> pairs = new List<string>();
        private SoundSystem soundService;
        private readonly string cardFlipSound = "card_flip_vs2";
        private readonly string correctSound = "right_vs2";
        private readonly string wrongSound = "wrong";
        private static Logger logger = new Logger(typeof(GameStateController));

        void Awake()
        {
            soundService = GameObject.Find("SoundHolder").GetComponent<SoundSystem>();
            if (!isIntegration)
            {
                Texture2D texture = SubGameLoaderScript.GetTexture2D(0);
                if (texture)
                {
                    this.texture = texture;
                }
                GameValues gameValues = ApplicationHandler.GetJalvariaApplication().gameValues;
                if (gameValues != null)
                {
                    cardAmount = gameValues.matchMakingLevel1CardAmount;
                    // Milliseconds, e.g. 2500 becomes 2.5 s.
                    uncoveredAtStart = gameValues.matchMakingLevel1UncoveredStart / 1000f;
                    uncoveredAfterFail = gameValues.matchMakingLevel1UncoveredFail / 1000f;
                    freeTrials = gameValues.matchMakingLevel1FreeTrials;
                    maxPoints = gameValues.matchMakingLevel1MaxPoints;
                    extraTrialPenalty = gameValues.matchMakingLevel1ExtraTrialPenalty;
                    millisToAfterGame = gameValues.matchMakingMillisToAfterGame;
                    IsBoostActive = BoostService.IsBoostActive(BoostService.GetBoostType(SubGameLoaderScript.GetCurrentGameType()));
                }
            }
        }

        /// <summary>
        /// In integration mode the cards stay covered for the hand, which gets the top left card and
        /// the one below it, a pair.
        /// </summary>
        void Start()
        {
            CreateCards();
            if (isIntegration)
            {
                int columns = Mathf.CeilToInt(cards.Count / (float)rows);
                handActorMMMG.SetCardController(0, cards[0]);
                handActorMMMG.SetCardController(1, cards[columns]);
                return;
            }
            SetAllCardsUncovered(true);
            StartCoroutine(Timer.Start(uncoveredAtStart, delegate ()
            {
                SetAllCardsUncovered(false);
                MeasureGameAndBrandDuration.StartGameDuration();
                userInteractionAllowed = true;
            }));
        }

        /// <summary>
        /// Deals amountOfPairs pairs in rows from the top left; pair i shows part i of the ad, which
        /// is cut into one part per column and as many rows of parts as needed.
        /// </summary>
        private void CreateCards()
        {
            amountOfPairs = cardAmount / 2;
            int[] pairIndexes = new int[amountOfPairs * 2];
            for (int i = 0; i < pairIndexes.Length; i++)
            {
                pairIndexes[i] = i / 2;
            }
            for (int i = pairIndexes.Length - 1; i > 0; i--)
            {
                int j = MathUtils.RandomInt(0, i);
                int pairIndex = pairIndexes[i];
                pairIndexes[i] = pairIndexes[j];
                pairIndexes[j] = pairIndex;
            }
            int columns = Mathf.CeilToInt(pairIndexes.Length / (float)rows);
            if (isIntegration)
            {
                // Moves the partner of the first card right below it.
                int partner = System.Array.FindLastIndex(pairIndexes, pairIndex => pairIndex == pairIndexes[0]);
                pairIndexes[partner] = pairIndexes[columns];
                pairIndexes[columns] = pairIndexes[0];
            }

            int partsInX = columns;
            int partsInY = Mathf.CeilToInt(amountOfPairs / (float)partsInX);
            Material[] frontMaterials = new Material[amountOfPairs];
            for (int i = 0; i < amountOfPairs; i++)
            {
                frontMaterials[i] = new Material(cardMaterial);
                frontMaterials[i].mainTexture = texture;
                frontMaterials[i].mainTextureScale = new Vector2(1f / partsInX, 1f / partsInY);
                frontMaterials[i].mainTextureOffset = new Vector2((i % partsInX) / (float)partsInX, (i / partsInX) / (float)partsInY);
            }

            for (int i = 0; i < pairIndexes.Length; i++)
            {
                var card = new GameObject("Card " + i);
                card.transform.parent = transform;
                card.transform.localScale = Vector3.one * distanceBetweenCards * 0.9f;
                card.transform.position = transform.position + new Vector3((i % columns - (columns - 1) / 2f) * distanceBetweenCards, ((rows - 1) / 2f - i / columns) * distanceBetweenCards, 0);
                card.AddComponent<BoxCollider2D>();
                card.AddComponent<MeshFilter>().mesh = cardMesh;
                card.AddComponent<MeshRenderer>();
                var cardController = card.AddComponent<CardController>();
                cardController.Initialize(this, i, pairIndexes[i], frontMaterials[pairIndexes[i]], cardBackMaterial);
                cards.Add(cardController);
            }
        }

        private void SetAllCardsUncovered(bool isUncovered)
        {
            foreach (CardController card in cards)
            {
                card.SetUncovered(isUncovered);
            }
        }

        /// <summary>
        /// The tutorial hand hands the cards over to the player.
        /// </summary>
        public void SetAnimationFinished()
        {
            userInteractionAllowed = true;
        }

        internal void CardTouched(CardController card)
        {
            if (userInteractionAllowed)
            {
                CardChosen(card);
            }
        }

        /// <summary>
        /// Uncovered cards, and every card while a failed attempt is still shown, are not taken.
        /// </summary>
        internal void CardChosen(CardController card)
        {
            if (card.IsUncovered() || secondCard != null || foundPairs == amountOfPairs)
            {
                return;
            }
            card.SetUncovered(true);
            soundService.PlaySoundEffect(cardFlipSound);
            if (firstCard == null)
            {
                firstCard = card;
                return;
            }
            secondCard = card;
            totalAttempts++;
            if (firstCard.pairIndex == secondCard.pairIndex)
            {
                soundService.PlaySoundEffect(correctSound);
                foundPairs++;
                pairs.Add(firstCard.position + "-" + secondCard.position);
                firstCard = null;
                secondCard = null;
                if (foundPairs == amountOfPairs)
                {
                    AllPairsFound();
                }
            }
            else
            {
                soundService.PlaySoundEffect(wrongSound);
                failedAttempts++;
                StartCoroutine(Timer.Start(uncoveredAfterFail, delegate ()
                {
                    firstCard.SetUncovered(false);
                    secondCard.SetUncovered(false);
                    firstCard = null;
                    secondCard = null;
                }));
            }
        }

        /// <summary>
        /// The free trials cost nothing, every further failed attempt costs extraTrialPenalty, e.g.
        /// 200 - 30 * (5 - 2) = 110 for five failed attempts. A boost gives one more free trial.
        /// </summary>
        internal int CalculateScore()
        {
            int freeTrialsOfThisGame = IsBoostActive ? freeTrials + 1 : freeTrials;
            return Mathf.Clamp(maxPoints - extraTrialPenalty * (failedAttempts - freeTrialsOfThisGame), 0, maxPoints);
        }

        private void AllPairsFound()
        {
            userInteractionAllowed = false;
            if (isIntegration)
            {
                handActorMMMG.ShowCorrectText();
                return;
            }
            MeasureGameAndBrandDuration.StopGameDuration();
            GameObject.Find("GameUtilities").GetComponent<GameResultHandler>().SetPairingGameAnswer(amountOfPairs, failedAttempts, string.Join(",", pairs.ToArray()), totalAttempts);
            int score = CalculateScore();
            logger.Debug("Score: " + score);
            DebriefScreenLoader.GoToDebriefScreen(score, millisToAfterGame);
        }
    }
}

using System;
using System.Collections.Generic;
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.quest;
using Utils;

namespace Assets.MeldeBex.GUI.Quest
{
    /// <summary>
    /// Per-quest state: three distinct random mini-games and which of their containers are active.
    /// </summary>
    class QuestActor
    {
        //if the game has already been played or not
        public bool wasGamePlayed;
        //which quest to associate with the game
        public QuestType questType;
        //to specify which games we use
        public GameType[] chosenGameTypes = new GameType[3];

        /// <summary>
        /// Same length as chosenGameTypes. Each flag belongs to the game at the same index.
        /// </summary>
        public bool[] isGameContainerActorActive = new bool[3];

        public QuestActor()
        {
            //get random GameTypes for mini-games
            RandomizeGameTypes();
            wasGamePlayed = false;
        }

        //SETTERS-AND-GETTERS

        internal void SetGameWasPlayed(bool played)
        {
            this.wasGamePlayed = played;
        }

        internal void SetQuestType(QuestType questType)
        {
            this.questType = questType;
        }

        internal bool GetGameWasPlayed()
        {
            return wasGamePlayed;
        }

        internal QuestType GetQuestType()
        {
            return this.questType;
        }

        internal GameType[] GetGameTypes()
        {
            return chosenGameTypes;
        }

        internal bool[] GetIsGameContainerActorActive()
        {
            return this.isGameContainerActorActive;
        }

        //OTHER

        //randomly choose three different miniGames
        internal void RandomizeGameTypes()
        {
            // Needs at least three GameType values. With fewer, the third pick reads from an empty
            // list and throws.
            List<GameType> remainingGameTypes = new List<GameType>();

            foreach (GameType gameType in Enum.GetValues(typeof(GameType)))
            {
                remainingGameTypes.Add(gameType);
            }

            for (int i = 0; i < chosenGameTypes.Length; i++)
            {
                // The RandomInt bounds appear to be inclusive, which would make Count - 1 the last
                // index. Removing each pick keeps the three games distinct.
                chosenGameTypes[i] = remainingGameTypes[MathUtils.RandomInt(0, remainingGameTypes.Count - 1)];
                remainingGameTypes.Remove(chosenGameTypes[i]);
                isGameContainerActorActive[i] = true;
            }
            //one random index in the boolean array isGameContainerActorActive will be overridden with a new random value.
            isGameContainerActorActive[MathUtils.RandomInt(0, isGameContainerActorActive.Length - 1)] = MathUtils.RandomBool();
        }

        /// <summary>
        /// Keeps the arrays passed in, without copying them.
        /// </summary>
        internal void SetGameTypes(GameType[] chosenGameTypes, bool[] isGameContainerActorActive)
        {
            this.chosenGameTypes = chosenGameTypes;
            this.isGameContainerActorActive = isGameContainerActorActive;
        }
    }
}

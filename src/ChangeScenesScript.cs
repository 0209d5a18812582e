using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.quest;
using System;
using UnityEngine;

/*FOR DEBUGGING ISSUES*/
public class ChangeScenesScript: MonoBehaviour
{
    internal GameType gameType;
    private Logger logger = new Logger(typeof(ChangeScenesScript));

    public void ChangeScene(String scene)
    {
        Application.LoadLevel(scene);
    }

    /// <summary>
    /// Hands the chosen game type and the optional quest to the loader.
    /// </summary>
    public void StartGame(QuestType? questType)
    {
        logger.Debug("start game clicked!");
        Assets.MeldeBex.Games.SubGameLoaderScript.LoadLevel(gameType, questType);
    }

    /// <summary>
    /// For the play button of a game selection tile, whose game belongs to no quest.
    /// </summary>
    public void StartGame()
    {
        StartGame(null);
    }
}

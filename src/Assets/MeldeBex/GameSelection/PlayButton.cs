using Assets.MeldeBex.GeneralScripts;

namespace Assets.MeldeBex.GameSelection
{
    /// <summary>
    /// The "PlayButton" child of a quest map tile: starts the tile's game within the map's quest.
    /// Locked like the tile's boost button while the shop or a full-screen dialogue is open.
    /// </summary>
    internal class PlayButton : AbstractButton
    {
        protected override void ButtonTouched()
        {
            if (GameContainerActor.allowedToUseButtons && !CanvasManager.GetIsFullScreenDialogueActive())
            {
                GetComponentInParent<GameContainerActor>().changeScenesScript.StartGame(GetComponentInParent<GameContainerMasterMaps>().GetQuestType());
            }
        }
    }
}

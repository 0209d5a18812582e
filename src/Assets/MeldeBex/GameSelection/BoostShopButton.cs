using Assets.MeldeBex.GeneralScripts;

namespace Assets.MeldeBex.GameSelection
{
    /// <summary>
    /// The boost or shop button of a quest map tile, which has no UI button to call the tile.
    /// </summary>
    internal class BoostShopButton : AbstractButton
    {
        protected override void ButtonTouched()
        {
            GetComponentInParent<GameContainerActor>().BoostShopButtonPressed();
        }
    }
}

/*
 * Groups one reference per tutorial kind for a player; each reference is a Tutorial subtype that
 * carries its own step and timestamps.
 */
using com.jalvaria.core.entities.tutorial;

namespace com.jalvaria.core.entities.principal.player
{
    public class PlayerTutorial : AbstractEntity
    {
        /// <summary>
        /// Each reference stays null until assigned; ShopTutorial itself has no slot here, only
        /// ShopTutorial1 to ShopTutorial3.
        /// </summary>
        public Quest2Tutorial quest2Tutorial { get; set; }
        public NavigationTutorial navigationTutorial { get; set; }
        public LotteryTutorial lotteryTutorial { get; set; }
        public Quest1Tutorial quest1Tutorial { get; set; }
        public ShopTutorial1 shopTutorial1 { get; set; }
        public AfterGame1Tutorial afterGame1Tutorial { get; set; }
        public ShopTutorial2 shopTutorial2 { get; set; }
        public ShopTutorial3 shopTutorial3 { get; set; }
        public CoinTutorial coinTutorial { get; set; }
        public AfterGame2Tutorial afterGame2Tutorial { get; set; }
    }
}

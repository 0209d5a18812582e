/*
 * Data-only entity describing a customer banner: banner and logo URLs, button background and text
 * colours, button transparency, and an optional after-game screen.
 */
using com.jalvaria.core.entities.match;

namespace com.jalvaria.core.entities.principal.customer
{
    public class Banner : com.jalvaria.core.entities.AbstractEntity
    {
        public Banner()
        {
        }

        public int buttonBackgroundColor { get; set; }

        public bool buttonTransparent { get; set; }

        public string bannerUrl { get; set; }

        public int buttonTextColor { get; set; }

        /// <summary>
        /// Nullable, so a banner may name no after-game screen.
        /// </summary>
        public AfterGameScreen? appScreen { get; set; }

        public string logoUrl { get; set; }
    }
}

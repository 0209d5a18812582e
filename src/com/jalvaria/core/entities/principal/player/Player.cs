/*
 * Player principal holding account data: e-mail address, login method, coin and total score
 * counters, anonymity and lottery-mode flags, an icon URL and the time of the last easter egg.
 */
using System;

namespace com.jalvaria.core.entities.principal.player
{
    /// <summary>
    /// Represents a participant / user.
    /// </summary>
    public class Player : Principal
    {
        public Player()
        {
        }

        public string emailAddress { get; set; }

        public string uname { get; set; }

        public int coins { get; set; }

        /// <summary>
        /// Nullable, so no login method may be recorded.
        /// </summary>
        public LoginMethod? accountType { get; set; }

        public bool jalvaria2player { get; set; }

        public bool anonymous { get; set; }

        public string iconUrl { get; set; }

        public int totalScore { get; set; }

        public bool manualLotteryMode { get; set; }

        public DateTime? lastEastereggOn { get; set; }
    }
}

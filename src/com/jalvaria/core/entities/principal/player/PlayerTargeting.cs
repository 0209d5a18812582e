/*
 * Holds targeting attributes for a player as plain properties with no logic: demographics,
 * location as lat/lon plus IP, and the flags facebookGender and facebookBirthday.
 */
using System;
using System.Xml.Serialization;

namespace com.jalvaria.core.entities.principal.player
{
    public class PlayerTargeting : AbstractEntity
    {
        public DateTime? birthday { get; set; }
        public string zipCode { get; set; }
        public Sex? gender { get; set; }
        public string city { get; set; }
        public bool facebookGender { get; set; }
        public string ip { get; set; }
        /// <summary>
        /// lat and lon are non-nullable doubles, so an unset position reads as 0.0, not null.
        /// </summary>
        public double lon { get; set; }
        public bool facebookBirthday { get; set; }
        public int maxAge { get; set; }
        public int minAge { get; set; }
        public DateTime? lastUpdate { get; set; }
        public string agglomerations { get; set; }
        public bool fromPrizeWon { get; set; }
        public double lat { get; set; }
    }
}

/*
 * Holds a player's personal data as plain properties on an AbstractEntity subtype, with no
 * validation or derived values; birthday, gender and updatedOn are nullable.
 */
using com.jalvaria.core.entities.principal.player;
using System;
using System.Xml.Serialization;

namespace com.jalvaria.core.entities.principal.player
{
    public class PlayerProfile : AbstractEntity
    {
        public DateTime? birthday { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string number { get; set; }
        public string zipCode { get; set; }
        public string country { get; set; }
        public Sex? gender { get; set; }
        public string city { get; set; }
        /// <summary>
        /// minAge and maxAge are non-nullable and read 0 when unset, unlike birthday, which can be
        /// null.
        /// </summary>
        public int maxAge { get; set; }
        public string street { get; set; }
        public int minAge { get; set; }
        public DateTime? updatedOn { get; set; }
    }
}

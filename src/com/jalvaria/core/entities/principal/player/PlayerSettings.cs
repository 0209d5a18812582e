/*
 * Holds two boolean player preferences and a nullable updatedOn timestamp as plain properties.
 */
using System;
using System.Xml.Serialization;

namespace com.jalvaria.core.entities.principal.player
{
    public class PlayerSettings : AbstractEntity
    {
        public bool newsletters { get; set; }
        public bool allowRandomChallenges { get; set; }
        public DateTime? updatedOn { get; set; }
    }
}

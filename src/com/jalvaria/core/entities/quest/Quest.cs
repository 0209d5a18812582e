/*
 * Abstract base for the quest kinds, holding three treasure-found flags and a double progress
 * value, with no range checks.
 */
using System.Xml.Serialization;
using UnityEngine;

namespace com.jalvaria.core.entities.quest
{
    public abstract class Quest : AbstractEntity
    {
        public bool finalTreasureFound { get; set; }
        public double progress { get; set; }
        public bool firstTreasureFound { get; set; }
        public bool secondTreasureFound { get; set; }
    }
}

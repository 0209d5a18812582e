/*
 * Abstract base for tutorials, holding the last step reached (0 until set) and nullable start and
 * finish times.
 */
using System;
using System.Xml.Serialization;

namespace com.jalvaria.core.entities.tutorial
{

    public abstract class Tutorial : AbstractEntity
    {
        public int lastStep { get; set; }
        public DateTime? finishedOn { get; set; }
        public DateTime? startedOn { get; set; }
    }
}

/*
 * Game type adding altered media and the positions where it differs.
 */
using System.Collections.Generic;

namespace com.jalvaria.core.entities.game
{
    public class FindDifferencesGame : Game
    {
        public GameMedia faultyMedia { get; set; }
        public List<Position> differences { get; set; }
    }
}

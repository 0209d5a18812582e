/*
 * Pairs one prize description with the list of amount and type entries offered under it.
 */
using System.Collections.Generic;

namespace com.jalvaria.core.dto.app
{
    public class AppPrize
    {
        public PrizeInfo prizeInfo { get; set; }
        public List<Prize> prizes { get; set; }
    }
}

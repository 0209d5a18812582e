/*
 * Lists the prizes on offer together with the expected lottery time, which may be null.
 */
using System;
using System.Collections.Generic;

namespace com.jalvaria.core.dto.app
{
    public class PrizeResponse
    {
        public List<AppPrize> appPrizes { get; set; }
        public DateTime? lotteryExpectedOn { get; set; }
    }
}

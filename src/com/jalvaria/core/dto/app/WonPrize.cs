/*
 * Links one won Prize entry to the PrizeInfo that describes it.
 */
namespace com.jalvaria.core.dto.app
{
    public class WonPrize
    {
        public PrizeInfo prizeInfo { get; set; }
        public Prize prize { get; set; }
    }
}

/*
 * Spends the ticket named by ticketAuid for a lottery date that may be null.
 */
using System;

namespace com.jalvaria.core.dto.app.action
{
    public class SpendTicketAction : AbstractAppAction
    {
        public DateTime? lotteryDate { get; set; }
        public string ticketAuid { get; set; }
    }
}

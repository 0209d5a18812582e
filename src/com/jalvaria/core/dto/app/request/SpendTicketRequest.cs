/*
 * Pairs one SpendTicketAction with the queued non-strict actions; GameServer reads both properties
 * by name through reflection.
 */
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;

namespace com.jalvaria.core.dto.app.request
{
    public class SpendTicketRequest
    {
        public SpendTicketAction action { get; set; }
        public List<AbstractAppAction> nonStrictActions { get; set; }
    }
}

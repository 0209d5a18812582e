/*
 * Shows the total number of tickets, bought plus looted, each time the object is enabled or
 * UpdateTicketCount is called.
 */
using com.jalvaria.core.entities.item;
using UnityEngine;
using UnityEngine.UI;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Utils;

public class SetTicketsCountScript : MonoBehaviour
{
    public Text ticketCountText;

    void OnEnable()
    {
        UpdateTicketCount();
    }

    internal void UpdateTicketCount()
    {
        JalvariaApplication app = ApplicationHandler.GetJalvariaApplication();
        // Used tickets are counted too. For example, 3 bought and 2 looted tickets show 5 however
        // many have been spent.
        var count = app.lootedTickets.Count + app.boughtTickets.Count;
        ticketCountText.text = count.ToString();
    }
}

/*
 * Drives the lottery panel's manual and automatic modes and its grid of draggable tickets. On
 * enable it shows the panel for the player's saved mode, creates one DraggableTicket per unused
 * bought or looted ticket and updates the used-ticket label. On disable it destroys those grid
 * objects. switchMode saves the new mode, stores a mode-change action and rebuilds the grid when
 * switching to manual. DraggableTicket calls RecalculateTickets after spending a ticket.
 */
using System.Collections.Generic;
using com.jalvaria.core.dto.app;
using com.jalvaria.core.entities.item;
using UnityEngine;
using UnityEngine.UI;
using com.jalvaria.core.dto.app.request;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Utils;
namespace Assets.MeldeBex.MainMenu.Lottery
{
    class LotteryAutomationController : MonoBehaviour
    {


        /// <summary>
        /// Shown when manual mode is off. SwitchPanel always sets it opposite to manualGO.
        /// </summary>
        public GameObject automaticGO;

        public GameObject manualGO;

    

        /// <summary>
        /// Parent for the instantiated tickets; its RectTransform size also sets the cell size.
        /// </summary>
        public GridLayoutGroup ticketGridLayoutGroup;

        /// <summary>
        /// Prefab cloned once per unused ticket. It must carry a DraggableTicket, because
        /// HandleTickets wires each clone back to this controller.
        /// </summary>
        public GameObject ticketForGrid;

        /// <summary>
        /// Tracks the clones so ClearTickets can destroy them. Tickets dropped on the glass destroy
        /// themselves but stay listed until the next clear.
        /// </summary>
        private List<GameObject> ticketImages = new List<GameObject>();

        public Text usedTicketsText;

        #region Overridden Unity functions


        void OnEnable()
        {
            JalvariaApplication app = ApplicationHandler.GetJalvariaApplication();
            SwitchPanel(app.player.manualLotteryMode);

            HandleTickets();
            RecalculateTickets();
        }

        void OnDisable()
        {
            ClearTickets();
        }

        #endregion
        private void ClearTickets()
        {
            foreach (GameObject t in ticketImages)
            {
                Destroy(t);
            }
            ticketImages.Clear();
        }

        private void SwitchPanel(bool manual)
        {
            automaticGO.SetActive(!manual);
            manualGO.SetActive(manual);
        }

        /// <summary>
        /// Unlike SwitchPanel, this also saves the choice to the player and stores a
        /// LotteryModeChangeAction on disk.
        /// </summary>
        public void switchMode(bool manual)
        {
            SwitchPanel(manual);
            JalvariaApplication app = ApplicationHandler.GetJalvariaApplication();
            app.player.manualLotteryMode = manual;
            ApplicationHandler.SaveJalvariaApplicationToHardDisk();

            var request = new LotteryModeChangeRequest();
            var action = new com.jalvaria.core.dto.app.action.LotteryModeChangeAction
            {
                manual = manual
            };
            request.action = action;

            ActionService.FillCommonFieldsInAction(action);
            PersistencyService.SaveAbstractAppActionToHardDisk(action);
            

            // Only switching to manual rebuilds the grid. Switching to automatic leaves the
            // existing ticket objects under the hidden manual panel.
            if (manual)
            {
                HandleTickets();
            }
            
        }

        private void HandleTickets()
        {
            JalvariaApplication app = ApplicationHandler.GetJalvariaApplication();
         
            var ticketCollection = new List<Ticket>();
            foreach (Ticket t in app.boughtTickets)
            {
                if(!t.used)
                    ticketCollection.Add(t);
            }
            foreach (Ticket t in app.lootedTickets)
            {
                if(!t.used)
                    ticketCollection.Add(t);
            }
            
            // Unused tickets from both lists are counted. The grid is cleared first so repeated
            // calls do not stack duplicates.
            int ticketCount = ticketCollection.Count;
            ClearTickets();
            // With no unused tickets the grid stays empty and the cell size is left unchanged.
            if (ticketCount > 0)
            {
                for (int i = 0; i < ticketCount; i++)
                {
                    GameObject ticketInGrid = Instantiate(ticketForGrid);
                    
                    ticketInGrid.GetComponent<DraggableTicket>().SetLotteryAutomationController(this);
                    ticketInGrid.transform.SetParent(ticketGridLayoutGroup.transform, false);
                    ticketImages.Add(ticketInGrid);
                }

                //Set cellsize according to screensize
                RectTransform rect = ticketGridLayoutGroup.GetComponent<RectTransform>();
                float w = rect.sizeDelta.x;
                // Cells are square, a third of the grid's width but no taller than the grid. For
                // example, a 900x200 grid gives 300, which is capped to 200.
                float suggestedSize = w/3.0f;
                if (rect.sizeDelta.y < suggestedSize)
                {
                    suggestedSize = rect.sizeDelta.y;
                }

                
                ticketGridLayoutGroup.cellSize = new Vector2(suggestedSize, suggestedSize);
            }
        }

        /// <summary>
        /// Counts used tickets across both lists and appends the number to the localized
        /// usedTickets string. For example, 2 used bought and 1 used looted ticket show that string
        /// followed by 3.
        /// </summary>
        internal void RecalculateTickets()
        {
            JalvariaApplication app = ApplicationHandler.GetJalvariaApplication();

            int usedTicketCounter = 0;
            foreach (Ticket t in app.boughtTickets)
            {
                if(t.used)
                    usedTicketCounter ++;
            }
            foreach (Ticket t in app.lootedTickets)
            {
                if(t.used)
                    usedTicketCounter ++;
            }

            usedTicketsText.text = TextUtils.LoadStringFromId("usedTickets") + usedTicketCounter;

        }
    }
}

/*
 * Lets the user drag a lottery ticket out of the grid and drop it on the lottery glass to spend
 * it. On drag start the ticket is moved under the canvas and centre-anchored, and each drag event
 * places it under the pointer. On drop its world corners are tested against the glass sprite's
 * bounds. A hit marks the first unused ticket record as used, saves the app, stores a spend
 * action, refreshes the controller's counter, plays a particle burst and destroys the object. A
 * miss returns it to its grid parent. SetLotteryAutomationController must run before any drop.
 */
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.entities.item;
using UnityEngine;
using UnityEngine.EventSystems;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Services;
namespace Assets.MeldeBex.MainMenu.Lottery
{
    class DraggableTicket : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        private Vector3 screenDimensions;

        /// <summary>
        /// The grid parent is saved at drag start so a missed drop can return the ticket there. It
        /// is cleared after every drop.
        /// </summary>
        private Transform origParent;

        private LotteryAutomationController lotteryAutomationController;

        #region Implementation of IBeginDragHandler

        public void OnBeginDrag (PointerEventData eventData)
        {
            origParent = transform.parent;
            // Moving the ticket under the canvas root takes it out of the grid layout so it can be
            // positioned freely. Passing false keeps its local values instead of its world
            // position.
            gameObject.transform.SetParent(GameObject.FindGameObjectWithTag("CanvasManager").transform,false);
            
            //Set anchor
            RectTransform trans = gameObject.GetComponent<RectTransform>();
            // Centre anchors and pivot make anchoredPosition an offset from the canvas centre,
            // which is what OnDrag computes.
            trans.anchorMin = new Vector2(0.5f, 0.5f);
            trans.anchorMax = new Vector2(0.5f, 0.5f);
            trans.pivot = new Vector2(0.5f, 0.5f);

            screenDimensions = new Vector3(Screen.width, Screen.height, 0);
        }
        #endregion


        #region Implementation of IDragHandler

        public void OnDrag (PointerEventData eventData)
        {
            RectTransform canvasMainRT = GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<RectTransform>();

           

            //Find relative cord on screen
            Vector2 relativeScreenCoord = Camera.main.WorldToViewportPoint(Camera.main.ScreenToWorldPoint(eventData.position));
            //view UI in units
            Vector2 ViewPoint = new Vector2(relativeScreenCoord.x * canvasMainRT.sizeDelta.x - canvasMainRT.sizeDelta.x * 0.5f, relativeScreenCoord.y * canvasMainRT.sizeDelta.y - canvasMainRT.sizeDelta.y * 0.5f);
            // Viewport coordinates (0 to 1) are scaled to canvas size and shifted by half. For
            // example, on a 1080x1920 canvas a pointer at viewport (0.75, 0.5) gives 0.75*1080-540
            // = 270 and 0.5*1920-960 = 0, so (270, 0).
            GetComponent<RectTransform>().anchoredPosition = ViewPoint;
        }
        #endregion


        #region Implementation of IEndDragHandler

        public void OnEndDrag (PointerEventData eventData)
        {
            // The sound plays on every drop, hit or miss.
            lotteryAutomationController.GetComponent<SoundSystem>().PlaySoundEffect("cardFlip");
            RectTransform trans = GetComponent<RectTransform>();
            Vector3[] corners = new Vector3[4];
            trans.GetWorldCorners(corners);
            // Any one of the four world corners inside the glass counts as a hit.
            bool overlapping = TestIfOverLappingWithLotteryGlass(corners);

            if (overlapping)
            {
                SpendTicket();
                ShowParticleEffect(corners);
                // Only the dragged object is destroyed here. The ticket record was already marked
                // used in SpendTicket.
                Destroy(gameObject);
            }
            else
            {
                transform.SetParent(origParent, false);
            }
            origParent = null;
        }

        private void ShowParticleEffect(Vector3[] corners)
        {
            // Averages the corners to find the ticket's centre; for example, (0,0), (2,0), (2,2)
            // and (0,2) give (1,1). The z value is then forced to -5 before the effect is spawned
            // there.
            Vector3 middlePoint = corners[0];
            for (int i = 1; i < corners.Length; i++)
            {
                middlePoint += corners[i];
                
            }
            middlePoint /= corners.Length;
            middlePoint = new Vector3(middlePoint.x, middlePoint.y, -5);
            Instantiate(UnityEngine.Resources.Load<GameObject>("TicketExplosion"), middlePoint, Quaternion.identity);
        }

        /// <summary>
        /// Which record is spent does not depend on the dragged object. Bought tickets are searched
        /// first, then looted ones, and the first unused ticket is taken.
        /// </summary>
        private void SpendTicket()
        {
            JalvariaApplication app = ApplicationHandler.GetJalvariaApplication();
            Ticket ticket = null;
            
            foreach (var t in app.boughtTickets)
            {
                if (!t.used)
                {
                    ticket = t;
                    break;
                }
            }
            if (ticket == null)
            {
                foreach (var t in app.lootedTickets)
                {
                    if (!t.used)
                    {
                        ticket = t;
                        break;
                    }
                }
            }
            // With no unused ticket left, nothing is saved or stored and the counter is not
            // refreshed, but OnEndDrag still destroys the object.
            if (ticket == null)
            {
                Debug.Log("ERROR: Trying to spend ticket that is already used");
                return;
            }

            ticket.used = true;
            
            // The used flag is saved to disk before the spend action is built.
            ApplicationHandler.SaveJalvariaApplicationToHardDisk();

            var request = new SpendTicketRequest();
            var spendTicketAction = new com.jalvaria.core.dto.app.action.SpendTicketAction();
            // The action carries the expected lottery date and the ticket's auid. ActionService
            // then fills the common fields before the action is stored through PersistencyService.
            spendTicketAction.lotteryDate = app.prizeResponse.lotteryExpectedOn;
            spendTicketAction.ticketAuid = ticket.auid;
            
            ActionService.FillCommonFieldsInAction(spendTicketAction);

            request.action = spendTicketAction;
            PersistencyService.SaveAbstractAppActionToHardDisk(spendTicketAction);
            lotteryAutomationController.RecalculateTickets();
        }
        #endregion

        /// <summary>
        /// Tests each corner against the glass sprite's extents, centred on its transform position.
        /// The comparisons are strict, so a corner lying exactly on an edge is not a hit.
        /// </summary>
        private bool TestIfOverLappingWithLotteryGlass(Vector3[] corners)
        {
            GameObject lotteryGlass = GameObject.FindGameObjectWithTag("LotteryGlass");
            SpriteRenderer renderer = lotteryGlass.GetComponent<SpriteRenderer>();

            Vector3 extents = renderer.bounds.extents;
            Vector3 botLeft = lotteryGlass.transform.position - extents;
            Vector3 topRight = lotteryGlass.transform.position + extents;
            bool result = false;
            foreach (Vector3 corner in corners)
            {
                if (corner.x > botLeft.x && corner.x < topRight.x && corner.y > botLeft.y && corner.y < topRight.y)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        internal void SetLotteryAutomationController(LotteryAutomationController lotteryAutomationController)
        {
            this.lotteryAutomationController = lotteryAutomationController;
        }
    }
}

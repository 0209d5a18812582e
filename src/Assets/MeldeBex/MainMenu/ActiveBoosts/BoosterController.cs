/*
 * Shows the player's active boosts as a row of icon slots inside one swiping scene. On enable it
 * registers its game object as the activeBoosts of that scene's manager in the ScrollingManager,
 * then refreshes. UpdateBoosts fills slot i with the i-th active boost and wires up a
 * BoostDescriptionActivationListener and a Button so a tap opens the description. It hides slots
 * with no boost and then sizes the row's layout to the number of boosts.
 */
using Assets.MeldeBex.Services;
using UnityEngine;
using Assets.MeldeBex.Application;
using com.jalvaria.core.entities.item.boost;
using UnityEngine.UI;

namespace Assets.MeldeBex.MainMenu.ActiveBoosts
{
    internal class BoosterController : MonoBehaviour
    {
        public GameObject[] boostImages;

        public SwipingScenes swipingScene;
        private static readonly Logger logger = new Logger(typeof(BoosterController));

        void OnEnable()
        {
            logger.Debug("onEnable");
            SwipingSceneManager sceneManager = null;

            GameObject.FindWithTag("ScrollingManager").GetComponent<ScrollingManager>().swipingSceneManagers.TryGetValue(swipingScene, out sceneManager);
            sceneManager.activeBoosts = gameObject;
            UpdateBoosts();
        }

        internal void UpdateBoosts()
        {
            var application = ApplicationHandler.GetJalvariaApplication();
            var activeBoosts = application.activeBoosts;
            logger.Debug("activeBoosts Count " + activeBoosts.Count);
            logger.Debug("boostImages Count " + boostImages.Length);
            // Boosts beyond boostImages.Length get no slot. A null slot is skipped but still uses
            // up its index, so the boost at that index is not shown.
            for (int i = 0; i < boostImages.Length; i++)
            {
                if (boostImages[i] != null)
                {
                    if (activeBoosts.Count > i)
                    {
                        logger.Debug("quest "+swipingScene.ToString());

                        var boostType = activeBoosts[i].GetType();
                        boostImages[i].GetComponent<Image>().sprite = BoostService.GetBoostSprite(boostType, true);

                        // Components are added only when missing, so repeated updates reuse the
                        // same listener and button on each slot.
                        var boostScript = boostImages[i].GetComponent<BoostDescriptionActivationListener>();
                        if (boostScript == null)
                        {
                            boostScript = boostImages[i].AddComponent<BoostDescriptionActivationListener>();
                        }
                        boostScript.SetBoostType(boostType);

                        Button boostButton = boostImages[i].GetComponent<Button>();
                        if (boostButton == null)
                        {
                            boostButton = boostImages[i].AddComponent<Button>();
                        }
                        // The listener of an earlier update is removed, so the description is
                        // shown once.
                        boostButton.onClick.RemoveAllListeners();
                        // boostScript is declared inside the loop body, so each lambda captures
                        // the listener of its own slot, not the last one.
                        boostButton.onClick.AddListener(() =>
                        {
                            boostScript.ShowBoostDescription();
                        });
                        boostImages[i].SetActive(true);
                    }
                    else
                    {
                        boostImages[i].SetActive(false);
                    }
                }
            }

			//Resize to fit buttons
			Transform horizontalLayout = transform.GetChild(0);
			horizontalLayout.GetComponent<HorizontalLayoutGroup>().childForceExpandWidth = false;
			RectTransform rt = horizontalLayout.GetComponent<RectTransform>();
			// Each cell is square: with a height of 100 and three boosts the row becomes 300 by
			// 100. The width follows activeBoosts.Count, not the number of slots actually shown.
			rt.sizeDelta = new Vector2(rt.sizeDelta.y * activeBoosts.Count,rt.sizeDelta.y);
			// The row is placed at half the parent's width and moved down by half its own height.
			rt.anchoredPosition = new Vector2(horizontalLayout.transform.parent.GetComponent<RectTransform>().sizeDelta.x/2,-rt.sizeDelta.y/2);
        }
    }
}

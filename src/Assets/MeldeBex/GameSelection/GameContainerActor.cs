/*
 * Runs one game tile: it decides what the boost/shop button shows and what pressing it does, and
 * leaves drawing to subclasses through the abstract sprite and text hooks. SetGameType stores the
 * type, loads the "<type>_gametyp" background, passes the type to changeScenesScript and
 * refreshes. Every refresh first calls DetermineStateOfBoostButton, which also sets the boost
 * indicator sprite. It then picks the button sprite and text from the returned state. A press
 * recomputes the state and sends the player either to the shop or to boost activation. The static
 * allowedToUseButtons flag is shared by every tile and is reset from several other classes.
 */
using System;
using com.jalvaria.core.entities.game;
using UnityEngine;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Utils;
using Assets.MeldeBex.MainMenu.Shop;
using com.jalvaria.core.entities.quest;

namespace Assets.MeldeBex.GameSelection
{
    internal abstract class GameContainerActor : MonoBehaviour
    {
        /// <summary>
        /// Shared by every instance: GameContainerActorMaps clears it after opening the shop, and
        /// ClosePopupScript, CanvasManager.BackButtonPressed and
        /// GameContainerMasterMaps.AnotherOnEnable set it back to true. While it is false, presses
        /// are ignored on every tile except GameContainerActorUI.
        /// </summary>
        internal static bool allowedToUseButtons = true;

        private GameType gameType;
        public ChangeScenesScript changeScenesScript;

        private static readonly string USE_BOOST_LOCALIZATION_REFERENCE = "UseBoost";
        private static readonly string BUTTON_BOOST_INACTIVE_NAME = "button_boost_inactive";
        private static readonly string BUTTON_BOOST_ACTIVE_NAME = "button_boost_active";
        private static readonly string BUTTON_BOOST_ACTIVATE_NAME = "button_boost_activate";

        internal GameType GetGameType()
        {
            return gameType;
        }

        /// <summary>
        /// Called from GameContainerMaster.Awake after the subclass hook has run, so it re-applies
        /// whatever type that hook set, bringing background, scene script and button back in sync.
        /// </summary>
        internal void Initialize()
        {
            allowedToUseButtons = true;
            SetGameType(gameType);
        }

        /// <summary>
        /// Unity calls this on each activation; coins or boost ownership may have changed while the
        /// tile was hidden.
        /// </summary>
        void OnEnable()
        {
            UpdateAllElements();
        }

        /// <summary>
        /// Text per state: buy and not-enough-coins show the boost price at size 139, an owned
        /// boost shows the localized "UseBoost" string at size 61, and activated or no boost shows
        /// empty text at size 0.
        /// </summary>
        internal void UpdateAllElements()
        {
            BoostButtonStates boostButtonState = DetermineStateOfBoostButton();
            UpdateBoostShopButton(GetBoostOrShopButtonSprite(boostButtonState));
            switch (boostButtonState)
            {
                case BoostButtonStates.BoostButtonNotEnoughCoins:
                case BoostButtonStates.BoostButtonEnoughCoins:
                    UpdateBoostShopText(BoostService.GetBoostPrice(gameType).ToString(), 139);
                    break;
                case BoostButtonStates.BoostButtonOwnBoost:
                    UpdateBoostShopText(TextUtils.LoadStringFromId(USE_BOOST_LOCALIZATION_REFERENCE), 61);
                    break;
                default:
                    UpdateBoostShopText(String.Empty, 0);
                    break;
            }
        }

        /// <summary>
        /// The field must be assigned first, because ChangeBackgroundBasedOnGameType and
        /// UpdateAllElements both read it.
        /// </summary>
        internal void SetGameType(GameType gameType)
        {
            this.gameType = gameType;
            ChangeBackgroundBasedOnGameType();
            changeScenesScript.gameType = gameType;
            UpdateAllElements();
        }

        protected abstract void UpdateBoostShopText(string priceText, int textSize);

        protected abstract void UpdateBoostShopButton(Sprite sprite);

        /// <summary>
        /// Besides returning a state, this sets the indicator sprite as a side effect: the active
        /// variant, the inactive variant, or null when the game type has no boost. Example: a boost
        /// that is not active and not owned, with enough money, but with the tutorial neither
        /// hidden nor finished, yields BoostButtonNotEnoughCoins, so buying stays blocked.
        /// </summary>
        protected BoostButtonStates DetermineStateOfBoostButton()
        {
            Type boostType = BoostService.GetBoostType(gameType);
            if (boostType != null)
            {
                if (BoostService.IsBoostActive(boostType))
                {
                    SetBoostIndicatorSprite(BoostService.GetBoostSprite(boostType, true));
                    return BoostButtonStates.BoostButtonBoostActivated;
                }
                else
                {
                    SetBoostIndicatorSprite(BoostService.GetBoostSprite(boostType, false));
                    if (BoostService.DoesPlayerOwnBoost(boostType))
                    {
                        return BoostButtonStates.BoostButtonOwnBoost;
                    }
                    if (BoostService.HasPlayerEnoughMoneyToBuyBoost(boostType))
                    {
                        // Having enough money only counts as a possible purchase once tutorials
                        // are hidden or the Quest1 tutorial is finished or not allowed.
                        if (Config.HideTutorial() || Assets.MeldeBex.TutorialManager.TutorialMaster.IsTutorialFinishedOrNotAllowed(TutorialType.Quest1Tutorial))
                        {
                            return BoostButtonStates.BoostButtonEnoughCoins;
                        }
                        return BoostButtonStates.BoostButtonNotEnoughCoins;
                    }
                    return BoostButtonStates.BoostButtonNotEnoughCoins;
                }
            }
            else
            {
                SetBoostIndicatorSprite(null);
                return BoostButtonStates.BoostButtonNoBoostForThisGameType;
            }
        }

        /// <summary>
        /// BoostButtonNoBoostForThisGameType falls through to null, which both subclasses treat as
        /// "hide the button".
        /// </summary>
        private Sprite GetBoostOrShopButtonSprite(BoostButtonStates boostButtonState)
        {
            switch (boostButtonState)
            {
                case BoostButtonStates.BoostButtonNotEnoughCoins:
                    return Resources.Load<Sprite>(BUTTON_BOOST_INACTIVE_NAME);
                case BoostButtonStates.BoostButtonEnoughCoins:
                case BoostButtonStates.BoostButtonOwnBoost:
                    return Resources.Load<Sprite>(BUTTON_BOOST_ACTIVATE_NAME);
                case BoostButtonStates.BoostButtonBoostActivated:
                    return Resources.Load<Sprite>(BUTTON_BOOST_ACTIVE_NAME);
            }
            return null;
        }

        private void ChangeBackgroundBasedOnGameType()
        {
            // Example: GameType.BlockGame loads the Resources sprite "BlockGame_gametyp".
            string gameTypeSpriteName = gameType.ToString() + "_gametyp";
            SetGameTypeIndicatorSprite(Resources.Load<Sprite>(gameTypeSpriteName));
        }

        /// <summary>
        /// Ignored while a blocking full-screen dialogue is open (see
        /// CanvasManager.GetIsFullScreenDialogueActive).
        /// </summary>
        public void BoostShopButtonPressed()
        {
            if (CanvasManager.GetIsFullScreenDialogueActive())
            {
                return;
            }

            if (allowedToUseButtons || this is GameContainerActorUI) 
            {
                // The state is recomputed at press time rather than read from what is on screen,
                // because coins or boosts may have changed since the last refresh.
                BoostButtonStates boostButtonState = DetermineStateOfBoostButton();
                switch (boostButtonState)
                {
                    // States with nothing to do end here; the next switch only sends a buyable
                    // boost to the shop and an owned boost to activation.
                    case BoostButtonStates.BoostButtonNotEnoughCoins:
                    case BoostButtonStates.BoostButtonBoostActivated:
                    case BoostButtonStates.BoostButtonNoBoostForThisGameType:
                        return;
                }
                switch (boostButtonState)
                {
                    case BoostButtonStates.BoostButtonEnoughCoins:
                        ShopButtonPressed();
                        break;
                    case BoostButtonStates.BoostButtonOwnBoost:
                        BoostButtonPressed();
                        break;
                }
            }
			
        }

        /// <summary>
        /// Plays the click through the SoundSystem on the object tagged CanvasManager, then
        /// refreshes so the button shows the activated sprite.
        /// </summary>
        protected virtual void BoostButtonPressed()
        {
            if (CanvasManager.GetIsFullScreenDialogueActive())
            {
                return;
            }
            GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<SoundSystem>().PlaySoundEffect("button");
            BoostService.ActivateBoost(gameType);
            UpdateAllElements();
        }

        /// <summary>
        /// The UI variant sets returnBackToGameSelection so that CanvasManager.BackButtonPressed
        /// reopens game selection after the shop. The boost for this game type is preselected in
        /// the shop.
        /// </summary>
        protected virtual void ShopButtonPressed()
        {
            if (CanvasManager.GetIsFullScreenDialogueActive())
            {
                return;
            }
            ExitShopButton.returnBackToGameSelection = this is GameContainerActorUI;
            BuyableItemScript.preselectedItem = BoostService.GetBoostType(gameType);
            CanvasManager.ChangeUIPanel(Assets.MeldeBex.MainMenu.FullScreenPanels.Shop);
        }

        protected abstract void SetGameTypeIndicatorSprite(Sprite sprite);

        protected abstract void SetBoostIndicatorSprite(Sprite sprite);
    }
}

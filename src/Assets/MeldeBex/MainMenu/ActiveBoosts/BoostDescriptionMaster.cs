/*
 * Fills in and shows a speech-bubble description for one boost type. showBoostDescription works in
 * a fixed order: it sets the texts from the type, places the spike over the tapped icon, enables
 * the bubble and copies the icon sprite. The bubble is hidden again each time this component is
 * enabled, and SetBoostDescriptionActive is its only on/off switch.
 */
using System;
using UnityEngine;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.entities.item.boost;
using UnityEngine.UI;

namespace Assets.MeldeBex.MainMenu.ActiveBoosts
{
	class BoostDescriptionMaster : MonoBehaviour
	{
	    public GameObject speechBubbleEnabler;
	    public RectTransform spike;

	    public Text boostName;
	    public Text amountOfGames;
	    public Text description;

	    public Image boostIcon;

	    void OnEnable() {
			SetBoostDescriptionActive(false);
		}

	    private void SetBoostType(Type boostType) {
	        string nameStr = boostType.ToString();

	        // LastIndexOf returns -1 when the name has no dot, so start + 1 is 0 and the whole
	        // name is kept; "A.B.Diamond" becomes "Diamond".
	        int start = nameStr.LastIndexOf('.');
	        string cleanTypeName = nameStr.Substring(start + 1, nameStr.Length - start - 1);

	        description.text = Assets.MeldeBex.Utils.TextUtils.LoadStringFromId(cleanTypeName+"Description");
			boostName.text = BoostService.GetGameNameOfBoost(boostType) + " Boost";
	        amountOfGames.text = GetAmountOfGames(boostType) + " Spiele";
	    }

	    /// <summary>
	    /// Only active boosts whose runtime type equals boostType exactly are counted, so
	    /// subclasses are left out. For Diamond, the remaining games of the application's diamonds
	    /// list are added as well.
	    /// </summary>
	    private int GetAmountOfGames(Type boostType)
	    {
	        var allActiveBoosts = BoostService.GetActiveBoosts();
	        int count = 0;
	        if (boostType == typeof(Diamond))
	        {
	            foreach (var diamond in ApplicationHandler.GetJalvariaApplication().diamonds)
	            {
	                count += diamond.remainingGames;
	            }
	        }
	        foreach (var activeBoost in allActiveBoosts)
	        {
	            if (activeBoost.GetType() == boostType)
	            {
	                count += activeBoost.remainingGames;
	            }
	        }
	        return count;
	    }

	    internal void showBoostDescription(Type boostType, 
			RectTransform rt, 
			RectTransform parentRt, 
			Sprite sprite) {
			
			SetBoostType(boostType);
			SetSpikePosition(rt,parentRt);
			SetBoostDescriptionActive(true);

			boostIcon.sprite = sprite;
		}

	    private void SetSpikePosition(RectTransform rt, RectTransform parentRt) {
	        // Example: a parent at x 200 with width 300 gives an origin of 50, so an icon at x 30
	        // puts the spike at x 127.35.
	        var originPoint = parentRt.anchoredPosition.x - (parentRt.sizeDelta.x/2);
			spike.anchoredPosition = new Vector2(rt.anchoredPosition.x+47.35f+originPoint , rt.anchoredPosition.y+168.21f);
		}

	    public void SetBoostDescriptionActive(bool active) {
			speechBubbleEnabler.SetActive(active);
	    }
	}
}

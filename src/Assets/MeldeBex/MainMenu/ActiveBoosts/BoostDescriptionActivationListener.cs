/*
 * Forwards a tap on a boost icon to the shared description bubble. BoosterController sets the
 * boost type first through SetBoostType. ShowBoostDescription then finds the
 * BoostDescriptionMaster three parents up and passes it that type, both rect transforms and the
 * icon's sprite.
 */
using System;
using UnityEngine;
using Assets.MeldeBex.Services;

namespace Assets.MeldeBex.MainMenu.ActiveBoosts
{
	class BoostDescriptionActivationListener : MonoBehaviour
	{
	    private Type boostType;

	    internal void SetBoostType(Type boostType)
	    {
	        this.boostType = boostType;
	    }

	    public void ShowBoostDescription()
	    {
            Transform boostDescriptionContainer =
				this.transform.parent.parent.parent.FindChild("BoostDescriptionContainer");
			BoostDescriptionMaster descriptionMaster = boostDescriptionContainer.GetComponent<BoostDescriptionMaster>();

			Sprite boostImage = this.GetComponent<UnityEngine.UI.Image>().sprite;

            // Its own rect and its parent's rect are what the bubble's spike placement is
            // calculated from.
            descriptionMaster.showBoostDescription(this.boostType, 
                this.GetComponent<RectTransform>(),
                this.transform.parent.GetComponent<RectTransform>(),
                boostImage);
	    }
	}
}

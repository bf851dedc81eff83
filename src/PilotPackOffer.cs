/*
 * Decides whether to offer a single item pack, and which one. reset shows nothing unless the saved
 * "StarterPackStopShowing" flag parses as true. It then re-offers the last saved pack while that
 * pack has been shown fewer than two times and is still worth unlocking; otherwise it picks a
 * random pack worth offering under the starter tag. offerWasShown records the pack and its show
 * count for the next reset.
 */
using UnityEngine;
using System;
using Ellavex;
using My;

public class PilotPackOffer : OfferPanel, IMultiButtonBanner
{
	private string itemId = string.Empty;
	private int timesShown;
	private string lastPackOfferedKey = "LastPilotPackOffered";
	
	public PilotPackOfferPanel panel;

	public UnityEngine.UI.Selectable[] orderedBannerButtons;

	public UnityEngine.UI.Selectable[] GetOrderedBannerButtons()
	{
		return orderedBannerButtons;
	}

	public override void reset()
	{
		currentState = OfferPanelShowState.doNotShow;

		string itemPackOfferValue = EconomyController.playerStringForKey("StarterPackStopShowing", null);
        bool doNotShowPack = itemPackOfferValue.parseBool();
		if (!doNotShowPack)
		{
			return;
		}
		
		string lastPackInfo = EconomyController.playerStringForKey(lastPackOfferedKey, string.Empty);
		if (!string.IsNullOrEmpty(lastPackInfo))
		{
			// The stored value has the form "id|count", as written by offerWasShown.
			string[] infoTokens = lastPackInfo.Split(new char[] { '|' });
			itemId = infoTokens[0];
			timesShown = int.Parse(infoTokens[1]);
			// For example, "abc|1" offers abc once more; after that showing it is saved as
			// "abc|2", and a new pack is picked.
			if (timesShown < 2 && EconomyController.worthUnlockingPilotPack(itemId))
			{
				panel.itemPackID = itemId;
				currentState = OfferPanelShowState.wantsToShow;
				return;
			}
		}
		
		string tag = "itempack_starter_01";
		itemId = EconomyController.instance.randomItemPackWorthOffering(tag);
		timesShown = 0;
		
		if (string.IsNullOrEmpty(itemId))
		{
			return;
		}
		
		panel.itemPackID = itemId;
		currentState = OfferPanelShowState.wantsToShow;
	}

	public override bool mustBeAlone()
	{
		return true;
	}
	
	public override void offerWasShown ()
	{
		// A newly picked pack starts at zero, so its first showing saves a count of 1.
		timesShown++;
		string id = itemId+"|"+timesShown;
		EconomyController.setPlayerStringForKey(lastPackOfferedKey, id);
	}
}

/*
 * Offers the remove-ads purchase only while a video ad is available and the player has no ad
 * removal. A countdown paces the offer between showings. Pressing the button starts the in-app
 * purchase, and the purchase result opens either a confirmation panel or an error panel.
 */
using UnityEngine;
using System;
using Ellavex;
using My;

public class RemoveAdsOffer : OfferPanel {
	public UnityEngine.UI.Text priceLabel;
	
	private int				offerShowCountdown;
	private static Action<string>	aft;
	
	public override void reset () {
		if (EconomyController.playerHasLegacyAdRemoval() || EconomyController.playerOwnsAdRemovalIAP() || !canShowVideo())
		{
			currentState = OfferPanelShowState.doNotShow;
		}
		else
		{
			currentState = OfferPanelShowState.wantsToShow;
			// The countdown starts at 0, so the first eligible reset goes straight to needsToShow.
			// After a showing it is 3, and resets take it to 2 and 1 (wantsToShow), then to 0
			// (needsToShow).
			offerShowCountdown--;
			if (offerShowCountdown <= 0)
			{
				currentState = OfferPanelShowState.needsToShow;
				
				// Demo builds never show the offer, even when the countdown has run out.
				if (GameController.instance.isDemoBuild())
				{
					currentState = OfferPanelShowState.doNotShow;
				}
			}
		}
	}

	public void panelWillMoveIn()
	{
		if (!AdNetworkController.instance.isVideoAvailable())
		{
			//Do not show if video isn't ready
			PanelMover panelMover = GetComponent<PanelMover>();
			// Video availability is checked again here because it can change between reset and the
			// panel moving in.
			panelMover.cancelMoveIn();
			return;
		}

		priceLabel.text = EconomyController.priceStringForItem("remove_ads_iap");
	}
	
	public override bool mustBeAlone () {
		return false;
	}

	public bool canShowVideo()
	{
		if (AdNetworkController.instance.isVideoAvailable())
		{
			MDebug.LogRed("REMOVEADSOFFER : isVideoAvailable: TRUE");
			return true;
		}
		else
		{
			MDebug.LogRed("REMOVEADSOFFER : isVideoAvailable: FALSE");
			return false;
		}
	}

	public override void offerWasShown ()
	{
		offerShowCountdown = 3;
	}
	
	public override void offerButtonWasPressed ()
	{
		// Pressing the button also restarts the three-reset countdown.
		offerShowCountdown = 3;

		GameController.instance.showPanelWithName("darkDropTickets", 0f);

		//Attempt purchase
		EconomyController.instance.inAppPurchase("remove_ads_iap", new Action<string> (HandleSuccessfulPurchase),  new Action<string> ((id) => {
			GameController.instance.showPanelWithName("PurchaseTicketsErrorPanel", 0);
		}));
		
		GameController.instance.hidePanelWithName("GameOverRemoveAds");
	}

	private void HandleSuccessfulPurchase(string id)
	{
		MDebug.LogLtBlue("Successfully purchased ad removal IAP");
		GameController.instance.showPanelWithName("AdRemovalConfirmPanel", 0.1f);
		// Unlocking happens only in the success callback, after the confirmation panel is shown.
		EconomyController.unlockItem ("remove_ads_iap");
	}
}

/*
 * Offers a banner that points PC players on keyboard or controller to the fire modes. It stops
 * once the banner has been shown maxTimesToShow times or the player has already used fire modes.
 */
using UnityEngine;
using Ellavex;
using My;

public class ShowShootButton : OfferPanel
{
	public int maxTimesToShow = 3;

	public override void reset ()
	{
		currentState = OfferPanelShowState.doNotShow;

		//This only applies to PC
		if (!EnvironmentController.isPCversion())
		{
			return;
		}

		// offerWasShown increments this saved count, so the banner stops appearing after
		// maxTimesToShow showings.
		int timesShown = EconomyController.playerIntForKey("ShootButtonBannerShownTimes", 0);
		if (timesShown >= maxTimesToShow)
		{
			return;
		}

		string hasUsedFiremodes = EconomyController.playerStringForKey("HasUsedFireModes", null);
        bool hasUsedFiremodesBool = hasUsedFiremodes.parseBool();
		if (hasUsedFiremodesBool)
		{
			return;
		}

		ControllerSupportManager csm = ControllerSupportManager.instance;
		// Any other last input type leaves the state at doNotShow.
		if (csm.LastInputType == ControllerSupportManager.InputType.Keyboard
		    ||
		    csm.LastInputType == ControllerSupportManager.InputType.Controller)
		{					
			currentState = OfferPanelShowState.needsToShow;
		}
	}
	
	public override bool mustBeAlone ()
	{
		return true;
	}
	
	public override void offerButtonWasPressed ()
	{
		GameController.instance.menuController.showFireModes();
	}
	
	public override void offerWasShown ()
	{
		EconomyController.incrementPlayerIntForKey("ShootButtonBannerShownTimes", 1);
	}
}

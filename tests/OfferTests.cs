/*
 * Tests for the menu's three offer panels: the pilot pack, the ad removal and the shoot button
 * banner. Each test boots a fresh scene, sets player strings, video availability or input, and
 * calls showOffers. It then asserts which panels are active and what counters or states get
 * recorded. Some follow-up actions need one or two frame steps before their panels appear.
 */
using My;
using UnityEngine;
using Xunit;

public class OfferTests
{
	/// <summary>
	/// Each call starts with all three offers hidden, so activeSelf reflects only this showOffers
	/// call.
	/// </summary>
	static void showOffersAfterHidingThem()
	{
		foreach (var panelName in new[] { "PilotPackOffer", "GameOverRemoveAds", "ShootButtonBanner" })
		{
			GameController.instance.hidePanelWithName(panelName);
		}
		GameController.instance.menuController.showOffers();
	}

	[Fact]
	public void pilotPackOfferRepeatsAPackTwiceThenPicksAnew()
	{
		TestScene.boot();
		var offer = TestScene.panel("PilotPackOffer");
		showOffersAfterHidingThem();
		// On a fresh boot with no player strings set, the pack offer stays hidden.
		Assert.False(offer.activeSelf);

		EconomyController.setPlayerStringForKey("StarterPackStopShowing", "YES");
		// Only the first starter pack is left worth offering.
		EconomyController.unlockItem("goodguy_piggy_pilot_03");
		EconomyController.unlockItem("goodguy_piggy_pilot_04");
		// The stored value is pack id and repeat count. The only pack left is shown twice, then
		// picked anew and counted from 1 again.
		foreach (var expected in new[] { "pilotpack_starter_01|1", "pilotpack_starter_01|2", "pilotpack_starter_01|1" })
		{
			showOffersAfterHidingThem();
			Assert.True(offer.activeSelf);
			Assert.Equal("pilotpack_starter_01", offer.GetComponent<PilotPackOfferPanel>().itemPackID);
			Assert.Equal(expected, EconomyController.playerStringForKey("LastPilotPackOffered", null));
		}

		// Once every pilot in the starter pack is unlocked, no pack is offered.
		EconomyController.unlockItem("goodguy_piggy_pilot_02");
		EconomyController.unlockItem("goodguy_piggy_pilot_01");
		showOffersAfterHidingThem();
		Assert.False(offer.activeSelf);
	}

	[Fact]
	public void removeAdsOfferNeedsToShowEveryThirdTimeAndBuysTheAdRemoval()
	{
		TestScene.boot();
		var panel = TestScene.panel("GameOverRemoveAds");
		var offer = panel.GetComponent<RemoveAdsOffer>();
		// reset recomputes currentState. On a fresh boot with no video available, that gives
		// doNotShow.
		offer.reset();
		Assert.Equal(OfferPanelShowState.doNotShow, offer.currentState);

		AdNetworkController.instance.setVideoAvailable(true);
		showOffersAfterHidingThem();
		Assert.True(panel.activeSelf);
		Assert.Equal("250 ¢", offer.priceLabel.text);
		// Successive resets give wantsToShow twice, then needsToShow on the third.
		foreach (var expected in new[] { OfferPanelShowState.wantsToShow, OfferPanelShowState.wantsToShow, OfferPanelShowState.needsToShow })
		{
			offer.reset();
			Assert.Equal(expected, offer.currentState);
		}
		EconomyController.setPlayerStringForKey("LegacyAdRemoval", "YES");
		offer.reset();
		Assert.Equal(OfferPanelShowState.doNotShow, offer.currentState);
		// Cleared again so the legacy flag does not affect the steps below.
		EconomyController.setPlayerStringForKey("LegacyAdRemoval", "NO");

		// The video goes away before the panel moves in.
		GameController.instance.hidePanelWithName("GameOverRemoveAds");
		AdNetworkController.instance.setVideoAvailable(false);
		GameController.instance.showPanelWithName("GameOverRemoveAds", 0f);
		// One frame after the move-in starts, the panel is inactive because the video is
		// unavailable.
		EngineLoop.Step(0.1f);
		Assert.False(panel.activeSelf);

		// 300 covers the 250 price shown on the label.
		EconomyController.incrementWallet(300);
		offer.offerButtonWasPressed();
		// Two frames pass before the ticket backdrop and confirm panel are both active.
		EngineLoop.Step(0.1f);
		EngineLoop.Step(0.1f);
		Assert.True(TestScene.panel("darkDropTickets").activeSelf);
		Assert.True(TestScene.panel("AdRemovalConfirmPanel").activeSelf);
		Assert.True(EconomyController.playerOwnsAdRemovalIAP());
		AdNetworkController.instance.setVideoAvailable(true);
		// Owning the removal forces doNotShow even when a video is available.
		offer.reset();
		Assert.Equal(OfferPanelShowState.doNotShow, offer.currentState);

		offer.offerButtonWasPressed();
		EngineLoop.Step(0.1f);
		EngineLoop.Step(0.1f);
		Assert.True(TestScene.panel("PurchaseTicketsErrorPanel").activeSelf);

		// Booting with demoBuild set yields doNotShow even when a video is available.
		TestScene.boot("{\"demoBuild\": true}");
		AdNetworkController.instance.setVideoAvailable(true);
		offer = TestScene.panel("GameOverRemoveAds").GetComponent<RemoveAdsOffer>();
		offer.reset();
		Assert.Equal(OfferPanelShowState.doNotShow, offer.currentState);
	}

	[Fact]
	public void shootButtonBannerIsForPcPlayersOnKeyboardOrController()
	{
		TestScene.boot();
		var banner = TestScene.panel("ShootButtonBanner");
		showOffersAfterHidingThem();
		Assert.False(banner.activeSelf);

		// A controller press, followed by a frame, counts as controller play.
		Input.Press(KeyCode.JoystickButton0);
		EngineLoop.Step(0.1f);
		// A player who has already used fire modes never sees the banner.
		EconomyController.setPlayerStringForKey("HasUsedFireModes", "YES");
		showOffersAfterHidingThem();
		Assert.False(banner.activeSelf);

		EconomyController.setPlayerStringForKey("HasUsedFireModes", "NO");
		// ShootButtonBannerShownTimes rises by one per showing. After three showings the banner
		// stops.
		for (int shown = 1; shown <= 3; shown++)
		{
			showOffersAfterHidingThem();
			Assert.True(banner.activeSelf);
			Assert.Equal(shown, EconomyController.playerIntForKey("ShootButtonBannerShownTimes", 0));
		}
		showOffersAfterHidingThem();
		Assert.False(banner.activeSelf);

		// The banner's button opens the fire modes panel one frame later.
		banner.GetComponent<ShowShootButton>().offerButtonWasPressed();
		EngineLoop.Step(0.1f);
		Assert.True(TestScene.panel("FireModesPanel").activeSelf);

		// With marketplace set to none, keyboard play does not bring up the banner.
		TestScene.boot("{\"marketplace\": \"none\"}");
		Input.Press(KeyCode.Space);
		EngineLoop.Step(0.1f);
		showOffersAfterHidingThem();
		Assert.False(TestScene.panel("ShootButtonBanner").activeSelf);
	}

	[Fact]
	public void offersThatNeedToShowComeFirstAndOneThatMustBeAloneIs()
	{
		TestScene.boot();
		// Set so that a pack offer can appear in this test.
		EconomyController.setPlayerStringForKey("StarterPackStopShowing", "YES");
		Input.Press(KeyCode.Space);
		EngineLoop.Step(0.1f);

		// The ad removal needs to show and need not be alone; the banner and the pack must be.
		AdNetworkController.instance.setVideoAvailable(true);
		showOffersAfterHidingThem();
		Assert.True(TestScene.panel("GameOverRemoveAds").activeSelf);
		Assert.False(TestScene.panel("ShootButtonBanner").activeSelf);
		Assert.False(TestScene.panel("PilotPackOffer").activeSelf);

		// The pack comes first in the menu but only wants to show.
		AdNetworkController.instance.setVideoAvailable(false);
		showOffersAfterHidingThem();
		// With video off the banner shows, but the pack does not show beside it.
		Assert.True(TestScene.panel("ShootButtonBanner").activeSelf);
		Assert.False(TestScene.panel("PilotPackOffer").activeSelf);
	}
}

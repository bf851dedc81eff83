/*
 * Boots the scene with a settings string and checks two things: AppsFlyer purchase tracking,
 * through the calls logged in AppsFlyer.calls, and owned DLC, through the player's economy.
 * AppsFlyer settings are taken from the boot string first. Later they are overridden by values
 * delivered through RemoteSettings. DLC ownership is simulated in the editor path. Frames are
 * stepped until the ownership check has run, then items, segment flags, coins and tickets are
 * asserted, and again after ownership is removed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AttributionDlcTests
{
	/// <summary>
	/// Builds a purchase record for trackIAP. The decimal 4.5m price is expected back as 4.50 in
	/// the tracked event. Dropping the signature key below gives an unsigned purchase.
	/// </summary>
	static Dictionary<string, object> purchase()
	{
		return new Dictionary<string, object> { { "itemID", "remove_ads_iap" }, { "localizedPrice", 4.5m }, { "isoCurrencyCode", "USD" }, { "transactionID", "t1" }, { "receipt", "r1" }, { "signature", "s1" } };
	}

	/// <summary>
	/// Builds settings JSON that turns on AppsFlyer and IAP tracking, with receipt validation on or
	/// off by argument. "devkey" is the key the setup calls are expected to carry.
	/// </summary>
	static string appsFlyerOn(bool validation)
	{
		return "{\"enableAppsFlyer\": true, \"AppsFlyerKey\": \"devkey\", \"enableAppsFlyerIAPtracking\": true, \"enableAppsFlyerIAPvalidation\": " + (validation ? "true" : "false") + "}";
	}

	// AppsFlyerController's settings live for the whole run, as in the game: local ones come first.
	[Fact]
	public void appsFlyerBootsFromTheEnvironmentUntilRemoteSettingsWinAndTracksPurchases()
	{
		// With AppsFlyer off in the boot settings, booting must log no AppsFlyer call at all.
		TestScene.boot("{\"enableAppsFlyer\": false}");
		Assert.Empty(AppsFlyer.calls);

		TestScene.boot(appsFlyerOn(false));
		// Expected setup order: key, debug flag, app ID, then init. The app ID is the value
		// EngineLoop.Reset gives Application.identifier.
		Assert.Equal(new[] { "setAppsFlyerKey devkey", "setIsDebug False", "setAppID com.Company.ProductName", "init devkey AppsFlyerTrackerCallbacks" }, AppsFlyer.calls);
		// Clears the setup calls so the next assertion sees only what the purchase logs.
		AppsFlyer.calls.Clear();
		AppsFlyerController.trackIAP(purchase());
		Assert.Equal(new[] { "trackRichEvent af_purchase af_content_id=remove_ads_iap,af_revenue=4.50,af_price=4.50,af_currency=USD,af_quantity=1,af_validated=False" }, AppsFlyer.calls);
		var unsigned = purchase();
		unsigned.Remove("signature");
		AppsFlyerController.trackIAP(unsigned);
		// The unsigned purchase logs nothing: the list still holds only the one rich event from
		// the signed purchase.
		Assert.Single(AppsFlyer.calls);

		var root = TestScene.boot(appsFlyerOn(true));
		Assert.Contains("createValidateInAppListener AppsFlyerTrackerCallbacks onInAppBillingSuccess onInAppBillingFailure", AppsFlyer.calls);
		AppsFlyer.calls.Clear();
		AppsFlyerController.trackIAP(purchase());
		// With validation on, a purchase is expected to log one validateReceipt call carrying
		// receipt, signature, price and currency, not a rich event.
		Assert.Equal(new[] { "validateReceipt  r1 s1 4.50 USD " }, AppsFlyer.calls);

		// Remote values replace the booted ones once bootstrapDidComplete is broadcast again.
		// Validation turned off remotely brings the rich event back.
		RemoteSettings.Deliver(("enableAppsFlyer", true), ("enableAppsFlyerIAPvalidation", false));
		root.BroadcastMessage("bootstrapDidComplete");
		AppsFlyer.calls.Clear();
		AppsFlyerController.trackIAP(purchase());
		Assert.StartsWith("trackRichEvent af_purchase", Assert.Single(AppsFlyer.calls));

		// No broadcast follows this delivery, yet tracking is expected to stop at once. So the
		// delivery alone must apply enableAppsFlyer.
		RemoteSettings.Deliver(("enableAppsFlyer", false));
		AppsFlyer.calls.Clear();
		AppsFlyerController.trackIAP(purchase());
		Assert.Empty(AppsFlyer.calls);
	}

	[Fact]
	public void ownedDlcOnSteamUnlocksItsItemsAndGrantsItsConsumablesOnce()
	{
		var root = TestScene.boot();
		var probe = root.AddComponent<Probe>();
		probe.listenFor("InstalledDlcHasChanged");
		// With isEditor set, the pack added to unlockDLCInEditor is expected to count as owned.
		Application.isEditor = true;
		DLCController.instance.unlockDLCInEditor.Add("dlc_pilot_pack");
		// After 0.5 s the pilot item is still locked; after another 0.6 s (1.1 s in all) the
		// pack's items are unlocked. So the ownership check falls between those two times.
		EngineLoop.Step(0.5f);
		Assert.False(EconomyController.isItemUnlocked("goodguy_piggy_pilot_05"));
		EngineLoop.Step(0.6f);

		foreach (var itemID in new[] { "goodguy_piggy_pilot_05", "goodguy_piggy_pilot_06", "goodguy_piggy", "goodguy_wingcat" })
		{
			Assert.True(EconomyController.isItemUnlocked(itemID));
		}
		// The Selnetia character is not part of the pack and stays locked.
		Assert.False(EconomyController.isItemUnlocked("goodguy_selnetia"));
		foreach (var segment in new[] { "buyer", "goldenTicketBuyer", "doublerBuyer" })
		{
			Assert.Equal("YES", EconomyController.playerStringForKey("PlayerSegment_" + segment, null));
		}
		// A repeated ownership check must not grant consumables again: coins stay at 500 and
		// tickets at 5. Since ownership did not change, no InstalledDlcHasChanged is heard.
		NotificationServer.instance.postNotification("checkDLCOwnershipNotification");
		Assert.Equal(500, EconomyController.instance.playerWalletAmount);
		Assert.Equal(5, EconomyController.playerIntForKey("GoldenTickets", 0));
		Assert.Empty(probe.heard);

		// Once the pack is no longer owned, the next check relocks its item and posts
		// InstalledDlcHasChanged once. The 500 coins already granted are kept.
		DLCController.instance.unlockDLCInEditor.Clear();
		NotificationServer.instance.postNotification("ShowFitoutDidCompleteNotification");
		Assert.Equal(new[] { "InstalledDlcHasChanged" }, probe.heard);
		Assert.False(EconomyController.isItemUnlocked("goodguy_piggy_pilot_05"));
		Assert.Equal(500, EconomyController.instance.playerWalletAmount);

		// With marketplace "none", booting leaves no DLC packs at all.
		TestScene.boot("{\"marketplace\": \"none\"}");
		Assert.Empty(DLCController.instance.dlcPacks);
	}
}

/*
 * Covers four areas on a booted scene: boot order, coin purchases paid from the wallet, the
 * IAPWrapper biller with no store, and timed panel show and hide. Each test either resets and
 * builds the scene or calls TestScene.boot. It then steps frames with EngineLoop.Step where the
 * behaviour under test is deferred.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CoreTests
{
	[Fact]
	public void bootRunsEveryBootstrapThenTellsAllThatItCompleted()
	{
		EngineLoop.Reset();
		var root = GameScene.build();
		var controller = new GameObject("SomeController");
		// The controller is placed under the root before the first frame, so the boot's broadcasts
		// reach its Probe.
		controller.transform.parent = root.transform;
		var probe = controller.AddComponent<Probe>();
		probe.listenFor("BootstrapDidCompleteNotification");
		// One frame is expected to run every bootstrap before the completion notification and
		// message. The Probe hears them in that order.
		EngineLoop.Step(0.1f);

		Assert.Equal(new[] { "bootstrap", "BootstrapDidCompleteNotification", "bootstrapDidComplete" }, probe.heard);
		Assert.Equal("250 ¢", EconomyController.priceStringForItem("remove_ads_iap"));
	}

	[Fact]
	public void coinPurchasesPayFromTheWalletOnTheNextFrame()
	{
		TestScene.boot();
		// Starting at 300 coins, remove_ads_iap at 250 leaves 50. The outcome is reported only
		// after frames run, never during the call.
		EconomyController.incrementWallet(300);
		var outcomes = new List<string>();
		Action buy = () => EconomyController.instance.inAppPurchase("remove_ads_iap", (id) => outcomes.Add("paid " + id), (id) => outcomes.Add("failed " + id));

		buy();
		Assert.Empty(outcomes);
		EngineLoop.Step(0.1f);
		EngineLoop.Step(0.1f);
		Assert.Equal(new[] { "paid remove_ads_iap" }, outcomes);
		Assert.Equal(50, EconomyController.instance.playerWalletAmount);

		// The second buy fails because 50 is less than 250, and the wallet stays at 50. The
		// unknown item fails too, with a null success callback, and its price string is "-1 ¢".
		buy();
		EngineLoop.Step(0.1f);
		EconomyController.instance.inAppPurchase("no_such_item", null, (id) => outcomes.Add("failed " + id));
		EngineLoop.Step(0.1f);
		Assert.Equal(new[] { "paid remove_ads_iap", "failed remove_ads_iap", "failed no_such_item" }, outcomes);
		Assert.Equal(50, EconomyController.instance.playerWalletAmount);
		Assert.Equal("-1 ¢", EconomyController.priceStringForItem("no_such_item"));

		// "free" where the item definition expects a number is expected to throw FormatException.
		Assert.Throws<FormatException>(() => CommandDispatch.dispatcher.runScript("defineDurableItem shooty_bad - - - - - - - free"));
	}

	[Fact]
	public void theNoStoreBillerRefusesEverything()
	{
		TestScene.boot();
		var biller = new IAPWrapper();
		// IDs are stored in lower case, so Gold_Pack becomes gold_pack. "Consumable" makes the
		// item consumable and "durable" does not.
		biller.defineIAP("Consumable", "Gold_Pack");
		biller.defineIAP("durable", "Ship");
		Assert.Equal("gold_pack", biller.mightyDefinedProducts[0].storeID);
		Assert.True(biller.mightyDefinedProducts[0].consumable);
		Assert.False(biller.mightyDefinedProducts[1].consumable);

		bool? started = null;
		biller.iapInitCompleted = (ok) => started = ok;
		// Starting the biller reports false through iapInitCompleted.
		biller.startIAP();
		Assert.False(started);

		var failures = new List<string>();
		biller.purchaseSuccess = (id) => failures.Add("succeeded");
		biller.purchaseFail = (id) => failures.Add(id);
		// The purchase fails at once with its ID, and afterwards both purchase callbacks are
		// expected to be null.
		biller.startPurchase("gold_pack");
		Assert.Equal(new[] { "gold_pack" }, failures);
		Assert.Null(biller.purchaseSuccess);
		Assert.Null(biller.purchaseFail);

		bool restoreFailed = false;
		// Restoring fails, the price string is "Error" and no purchase can be made.
		biller.restorePurchases(() => { }, () => restoreFailed = true);
		Assert.True(restoreFailed);
		Assert.Equal("Error", biller.localizedPriceString("gold_pack"));
		Assert.False(biller.canMakePurchase());
	}

	[Fact]
	public void panelsMoveInAfterTheirDelayAndOut()
	{
		TestScene.boot();
		var confirm = TestScene.panel("AdRemovalConfirmPanel");
		// With a 0.5 s delay the panel is still hidden at 0.25 s and shown at 0.55 s. Hiding it
		// takes effect at once.
		GameController.instance.showPanelWithName("AdRemovalConfirmPanel", 0.5f);
		EngineLoop.Step(0.25f);
		Assert.False(confirm.activeSelf);
		EngineLoop.Step(0.3f);
		Assert.True(confirm.activeSelf);
		GameController.instance.hidePanelWithName("AdRemovalConfirmPanel");
		Assert.False(confirm.activeSelf);

		TestScene.panel("FireModesPanel").AddComponent<Probe>();
		GameController.instance.menuController.showFireModes();
		EngineLoop.Step(0.1f);
		Assert.False(TestScene.panel("FireModesPanel").activeSelf);
	}
}

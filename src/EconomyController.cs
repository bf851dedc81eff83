using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Ellavex;

/// <summary>
/// The player's data (kept in PlayerPrefs), the wallet, unlocked items and purchases through the
/// biller. The economy script defines what can be bought.
/// </summary>
public class EconomyController : SingletonMono<EconomyController>
{
	public TextAsset economyData;

	private IAPWrapper biller;

	private class ItemPack
	{
		public string tag;
		public string[] itemIDs;
	}

	private Dictionary<string, ItemPack> itemPacks = new Dictionary<string, ItemPack>();

	private int currentScore;

	// Items that owned DLC unlocks; rebuilt on each ownership check, never saved.
	private HashSet<string> dlcUnlocks = new HashSet<string>();

	void bootstrap()
	{
		MDebug.Log("[EconomyController] Running the economy script...");
		// Coins are the one biller this program has.
		biller = new CoinIAPWrapper();
		CommandDispatch.dispatcher.registerFunction("defineItemPack", defineItemPack);
		CommandDispatch.dispatcher.runScript(economyData.text);
		biller.startIAP();
	}

	/// <summary>
	/// defineItemPack &lt;packID&gt; &lt;tag&gt; &lt;itemID&gt;...
	/// </summary>
	private void defineItemPack(Command command)
	{
		string[] args = command.slicedArgList(1);
		itemPacks[args[0]] = new ItemPack { tag = args[1], itemIDs = args.Skip(2).ToArray() };
	}

	public static string playerStringForKey(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void setPlayerStringForKey(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static int playerIntForKey(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void incrementPlayerIntForKey(string key, int amount)
	{
		PlayerPrefs.SetInt(key, playerIntForKey(key, 0) + amount);
	}

	public static void incrementWallet(int amount)
	{
		incrementPlayerIntForKey("PlayerWallet", amount);
	}

	public int playerWalletAmount => playerIntForKey("PlayerWallet", 0);

	public static void unlockItem(string itemID)
	{
		setPlayerStringForKey("ItemUnlocked_" + itemID, "YES");
	}

	public static bool isItemUnlocked(string itemID)
	{
		return playerStringForKey("ItemUnlocked_" + itemID, null).parseBool() || instance.dlcUnlocks.Contains(itemID);
	}

	public static void addDlcUnlock(string itemID)
	{
		instance.dlcUnlocks.Add(itemID);
	}

	public static void resetDlcUnlocks()
	{
		instance.dlcUnlocks.Clear();
	}

	public static int numDlcUnlocks => instance.dlcUnlocks.Count;

	public static void incrementGoldenTickets(int amount, string reason, bool purchased)
	{
		MDebug.Log("[EconomyController] " + amount + " golden tickets for " + reason + (purchased ? ", purchased" : ""));
		incrementPlayerIntForKey("GoldenTickets", amount);
	}

	public static bool playerOwnsAdRemovalIAP()
	{
		return isItemUnlocked("remove_ads_iap");
	}

	/// <summary>
	/// Ads removed in an older version, before the ad removal was an item.
	/// </summary>
	public static bool playerHasLegacyAdRemoval()
	{
		return playerStringForKey("LegacyAdRemoval", null).parseBool();
	}

	/// <summary>
	/// A known pack with an item still locked.
	/// </summary>
	public static bool worthUnlockingPilotPack(string packID)
	{
		ItemPack pack;
		return instance.itemPacks.TryGetValue(packID, out pack) && pack.itemIDs.Any((itemID) => !isItemUnlocked(itemID));
	}

	public string randomItemPackWorthOffering(string tag)
	{
		string[] packIDs = itemPacks.Keys.Where((id) => itemPacks[id].tag == tag && worthUnlockingPilotPack(id)).ToArray();
		return packIDs.Length == 0 ? null : packIDs[UnityEngine.Random.Range(0, packIDs.Length)];
	}

	/// <summary>
	/// This run's score.
	/// </summary>
	public static int playerScore()
	{
		return instance.currentScore;
	}

	public static void incrementCurrentScore(int points)
	{
		instance.currentScore += points;
	}

	public static void resetCurrentScore()
	{
		instance.currentScore = 0;
	}

	public static string priceStringForItem(string itemID)
	{
		return instance.biller.localizedPriceString(itemID);
	}

	/// <summary>
	/// One of the two callbacks is called once, when the biller knows the outcome.
	/// </summary>
	public void inAppPurchase(string itemID, Action<string> success, Action<string> fail)
	{
		biller.purchaseSuccess = success;
		biller.purchaseFail = fail;
		biller.startPurchase(itemID);
	}
}

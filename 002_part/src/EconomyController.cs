using System;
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

	void bootstrap()
	{
		MDebug.Log("[EconomyController] Running the economy script...");
		// Coins are the one biller this program has.
		biller = new CoinIAPWrapper();
		CommandDispatch.dispatcher.runScript(economyData.text);
		biller.startIAP();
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
		return playerStringForKey("ItemUnlocked_" + itemID, null).parseBool();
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

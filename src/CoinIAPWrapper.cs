// In-app purchases that can be made with the 'coin wallet', e.g. one-time upsells

using System.Collections.Generic;

using UnityEngine.Purchasing;

public class CoinIAPWrapper : IAPWrapper
{
	/// <summary>
	/// Lookups prepend this, so defined item IDs must already carry it: item "gun" is priced under
	/// "shooty_gun".
	/// </summary>
	private const string idPrefix = "shooty_";
	
   	private static Dictionary<string, int> coinPrices = new Dictionary<string, int>();
   	
   	public CoinIAPWrapper()
   	{
   		MDebug.Log("[CoinIAPWrapper] Registering functions...");
   		CommandDispatch.dispatcher.registerFunction("defineDurableItem", defineItem);
   		CommandDispatch.dispatcher.registerFunction("defineConsumableItem", defineItem);
   	}
   	
   	static void defineItem(Command command)
   	{
   		var args = command.slicedArgList(1);
   		// Argument 8 is the coin price. int.Parse throws on non-integer text, and a repeated ID
   		// overwrites the earlier price.
   		coinPrices[args[0]] = int.Parse(args[8]);
   	}
	
	public override void startIAP()
	{
		// Coin iAP init, no action required
    	if (iapInitCompleted != null) iapInitCompleted(true);
	}
    
    public override void startPurchase(string itemID)
    {
    	// We want to force this callback out onto the next frame to break out of the biller's try/catch and also to make sure
    	// local notification results are seen
    	AnimationHelper.playOnNextFrame(GameController.instance, () => {
	    	var localID = idPrefix + itemID;
	    	if (!coinPrices.ContainsKey(localID)) {
	    		purchaseFailureInBiller(itemID);
	    		return;
	    	}
	    	var price = coinPrices[localID];
	    	// Read inside the deferred callback, so the balance is the one current on that frame.
	    	// An exact balance succeeds and leaves zero.
	    	if (EconomyController.instance.playerWalletAmount >= price) {
	    		EconomyController.incrementWallet(-price);
	    		purchaseSuccessInBiller(itemID);	
	    	} else {
	    		purchaseFailureInBiller(itemID);
	    	}
		});
    }
    
    public override decimal localizedPrice(string itemID)
    {
    	var localID = idPrefix + itemID;
    	if (!coinPrices.ContainsKey(localID)){
    		// Unknown IDs give -1, which localizedPriceString shows as "-1 ¢".
    		return -1;
    	}
    	
    	return coinPrices[localID];
    }   
    
    public override string localizedPriceString(string itemID)
    {
    	return this.localizedPrice(itemID) + " ¢";
    }
    
    public override bool canMakePurchase()
    {
    	// Coin purchases are in-process and always available
    	return true;
    }
}

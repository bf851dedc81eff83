using System;
using System.Collections.Generic;

using Ellavex;

using UnityEngine;

// IAPWrapper is the biller's own userspace representation of IAP.
// Most platforms will subclass this.
// https://docs.unity3d.com/Manual/UnityIAPGeneralProcess.html

// These describe the basics of an in-payment and match Unity IAP's store product and type
[System.Serializable]
public class MIAPProduct
{
	public string storeID = string.Empty;
	/// <summary>
	/// Defaults to consumable; defineIAP always sets it explicitly.
	/// </summary>
	public bool consumable = true;
	
	public MIAPProduct(string storeID, bool consumable)
	{
		this.storeID = storeID;
		this.consumable = consumable;
	}
}

public class IAPWrapper
{
    public Action<bool> iapInitCompleted = null;
    public Action<string> purchaseSuccess = null;
    public Action<string> purchaseFail = null;
    
    public bool transactionsAreRestoring = false;
    
    public List<MIAPProduct> mightyDefinedProducts = new List<MIAPProduct>();
    
    public void defineIAP(string iapType, string itemID)
    {
    	var consumable = false;
    	
    	// Only a type matching "consumable" is consumable; any other type is stored as
    	// non-consumable.
    	if (iapType.stringsMatch("consumable"))
    	{
    		consumable = true;
    	}
    	
    	// IDs are lowercased, e.g. "Gold_Pack" is stored as "gold_pack". Repeated definitions add
    	// duplicate entries.
    	mightyDefinedProducts.Add(new MIAPProduct(itemID.ToLower(), consumable));
    }

    // Could require human interaction, but does so off-screen (such as having to login to Google Play)
    public virtual void startIAP()
    {
    	// Base level has no iAP
    	if (iapInitCompleted != null) iapInitCompleted(false);
    }
    
    public virtual void startPurchase(string itemID)
    {
    	// Base level cannot purchase
    	purchaseFailureInBiller(itemID);
    }
    
    public virtual void restorePurchases(Action success, Action fail)
    {
    	// Base level cannot restore, so it reports failure at once.
    	if (fail != null) fail();
    }
    
    public virtual string localizedPriceString(string itemID)
    {
    	// Base level is none, no product definitions
    	
    	return LocalizationController.stringForKey("error");
    }
    
    // Note some subclasses do not have 'real money' payment that matches the standard platform's native currency,
    // hence returning -1 on error
    public virtual decimal localizedPrice(string itemID)
    {
    	// Base level is none, no product definitions
    	// i.e. -1
    	return -1;
    }
    
    // On Apple TV purchasing can be disabled for example, so we need to block the UI
    public virtual bool canMakePurchase()
    {
    	// Base level blocks purchasing; CoinIAPWrapper overrides this to allow purchases.
    	return false;
    }
    
    /// <summary>
    /// Both callbacks are cleared after either outcome, so each purchase reports once. The caller
    /// must set them again before the next purchase.
    /// </summary>
    protected void purchaseFailureInBiller(string context)
    {
    	MDebug.Log("[IAPWrapper] Purchase failure");
    
    	if (purchaseFail != null) purchaseFail(context);
    	purchaseFail = null;
    	purchaseSuccess = null;
    }
    
    protected void purchaseSuccessInBiller(string context)
    {
    	MDebug.Log("[IAPWrapper] Purchase success");
    
    	if (purchaseSuccess != null) purchaseSuccess(context);
    	purchaseFail = null;
    	purchaseSuccess = null;
    }
}

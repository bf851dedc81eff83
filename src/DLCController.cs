/*
 * Loads DLC pack definitions from JSON text assets on the Steam marketplace and keeps the player's
 * economy in step with which packs are owned. Each ownership check first clears all DLC unlocks.
 * It then has every pack re-add its item and pilot unlocks, grant coins and tickets once per
 * player, and set player segments. Checks run one second after bootstrap completes and on two
 * later notifications. Those later checks post InstalledDlcHasChanged when some pack's owned flag
 * flipped.
 */
using UnityEngine;
using Ellavex;
using System.Collections.Generic;

// A DLCController with multi-marketplace awareness

public class DLCController : SingletonMono<DLCController>
{
    /// <summary>
    /// The owned field caches the last result, so CheckAndGrantConsumables returns true only when
    /// ownership flips.
    /// </summary>
    [System.Serializable]
    public class DLCPack
    {
        public string id;
        public int steamAppID;
        
        public int coins;
        public int tickets;
        public bool allStandardPilots;
        
        public List<string> items = new List<string>();
        
        public bool owned;

        /// <summary>
        /// One flag per pack, e.g. id "starter" gives "dlc_consumables_granted_starter". It keeps
        /// coins and tickets from being granted again on later checks.
        /// </summary>
        private string consumablesEconomyKey => "dlc_consumables_granted_" + id;

        public bool CheckAndGrantConsumables()
        {
            MDebug.LogChatreuse("[DLC] Checking to grant consumables from DLC pack '" + id + "'");

            // In this method the only source of ownership is the editor list unlockDLCInEditor;
            // every other case takes the not-owned branch.
            bool owned = false;

            bool ownershipChanged = false;

            bool grantedPilot = false;

            // If we're in the editor, we check against the controller's inspector list
            if (Application.isEditor && DLCController.instance.unlockDLCInEditor.Contains(id)) 
            {
                owned = true;
            }

            if (!owned)
            {
                MDebug.LogChatreuse("[DLC] Pack '" + id + "' is not owned");
                // A pack that was owned and now is not reports true, and a never-owned pack
                // reports false. Its unlocks need no removal because checkDLCOwnership cleared
                // them all first.
                ownershipChanged = owned != this.owned;
                this.owned = false;
                return ownershipChanged;
            }

            // If we own the DLC, unlock any unlockItems locally and ensure consumables within are delivered
            for (var i = 0; i < items.Count; i++)
            {
                // Unlocks are re-added on every check because of that reset; any item id starting
                // with goodguy_piggy also counts as a granted pilot.
                EconomyController.addDlcUnlock(items[i]);
                if (items[i].StartsWith("goodguy_piggy"))
                {
                    grantedPilot = true;
                }
            }

            // Unlocks every character in orderedCharacters whose canBePurchased returns true.
            if (allStandardPilots)
            {
                grantedPilot = true;
                var pilots = SpecialCharacterController.instance.orderedCharacters;
                for (var i = 0; i < pilots.Count; i++)
                {
                    if (pilots[i].canBePurchased())
                    {
                        EconomyController.addDlcUnlock(pilots[i].characterID);
                    }
                }
            }

            var granted = EconomyController.playerStringForKey(consumablesEconomyKey, "NO");
            var grantedBool = granted.parseBool();

            // The flag is written even when coins and tickets are both zero, so a later check that
            // parses it as true skips this block.
            if (!grantedBool)
            {
                MDebug.LogChatreuse("[DLC] Granting consumables from DLC '" + id + "'...");

                if (coins > 0) 
                {
                     EconomyController.incrementWallet(coins);
                }

                if (tickets > 0) 
                {
                    EconomyController.incrementGoldenTickets(tickets, "DLC pack: " + id, true);
                    SegmentController.setPlayerInSegment(PlayerSegment.goldenTicketBuyer);
                }

                EconomyController.setPlayerStringForKey(consumablesEconomyKey, "YES");
            }

            // Segments are set on every owned check, not only on the first grant.
            SegmentController.setPlayerInSegment(PlayerSegment.buyer);

            if (grantedPilot)
            {
                SegmentController.setPlayerInSegment(PlayerSegment.doublerBuyer);
            }

            // Compared with the cached value before it is overwritten: false then true returns
            // true, true then true returns false.
            ownershipChanged = owned != this.owned;
            this.owned = true;

            return ownershipChanged;
        }
    }

    public TextAsset[] dlcDataFiles;

    public List<DLCPack> dlcPacks = new List<DLCPack>();

    // Inspector switches to unlock any pack locally in the editor
    public List<string> unlockDLCInEditor = new List<string>();

    // "2.9.0" == "2.9.0" -> false; "2.0.0" == "10.0.0" -> false
    // "2.9.1" == "2.9.0" -> true; "2.0.1" == "10.0.0" -> false
    // "2.9.0" == "2.8.1" -> true; "2.0.0" == "2.2.0" -> false
    // "2.9.1" == "2.8.1" -> true; "2.0.0" == "1.2.0" -> true
    bool bundleVersionIsNewer(string currVersion, string lastVersion)
    {   
        var currComponents = currVersion.Split('.');
        var lastComponents = lastVersion.Split('.');

        // Check each significant version number in the major, minor, patch
        for (var i = 0; i < currComponents.Length && i < lastComponents.Length; i++)
        {
            int currValue;
            int lastValue;

            if (int.TryParse(currComponents[i], out currValue) && int.TryParse(lastComponents[i], out lastValue))
            {
                if (currValue > lastValue) return true;
                if (currValue < lastValue) return false;
            }
        }

        // If version numbers are the same, return false because the bundle is NOT newer, it is just the same version
        return false;
    }

    void testBundleVersionComparison(string curr, string last)
    {
        var newerResult = bundleVersionIsNewer(curr, last);

        MDebug.Log("Bundle version '" + curr + "' newer than '" + last + "'? " + newerResult);
    }




    bool checkDLCOwnership()
    {
        bool changed = false;

        // Clearing first means a pack that is no longer owned leaves none of its unlocks behind.
        EconomyController.resetDlcUnlocks();

        for (int i = 0; i < dlcPacks.Count; i++)
        {
            // The non-short-circuit |= keeps every pack checked and granted even after an earlier
            // one reported a change.
            changed |= dlcPacks[i].CheckAndGrantConsumables();
        }

        MDebug.LogChatreuse("[DLC] DLC item unlocks populated with " + EconomyController.numDlcUnlocks + " items. DLC ownership state has changed for at least one pack.");

        return changed;        
    }

    void bootstrap()
    {
        var marketplace = EnvironmentController.marketplace();

        // Off Steam, this adds no packs and no observers, so no ownership check is ever triggered
        // from here.
        if (marketplace != EnvironmentMarketplace.steam)
        {
            return;
        }

        // Load pack data
        for (var i = 0; i < dlcDataFiles.Length; i++)
        {
            // Each text asset holds one pack object; its items array is copied entry by entry into
            // the pack's item list.
            var json = SimpleJSON.JSONNode.Parse(dlcDataFiles[i].text);
            
            var newPack = new DLCPack();
            newPack.id = json["id"];
            newPack.steamAppID = json["steamAppID"].AsInt;

            newPack.coins = json["coins"].AsInt;
            newPack.tickets = json["tickets"].AsInt;
            newPack.allStandardPilots = json["allStandardPilots"].AsBool;

            var items = json["items"].AsArray;

            for (var j = 0; j < items.Count; j++)
            {
                newPack.items.Add(items[j]);
            }

            dlcPacks.Add(newPack);

            MDebug.LogChatreuse("[DLC] Loaded DLC pack info for '" + newPack.id + "'");
        }


        // This first result is discarded, so ownership found at startup fills the cached owned
        // flags without posting InstalledDlcHasChanged. Later checks then report changes relative
        // to that baseline.
        NotificationServer.instance.addObserver(gameObject, "BootstrapDidCompleteNotification", () =>
        {
            AnimationHelper.playAfterDelay(this, 1f, () => {

                checkDLCOwnership();
            });
        });

        // Rechecks after the fitout finishes and notifies listeners only if some pack's ownership
        // flipped.
        NotificationServer.instance.addObserver(gameObject, "ShowFitoutDidCompleteNotification", () =>
        {
            if (checkDLCOwnership())
            {
                NotificationServer.instance.postNotification("InstalledDlcHasChanged");
            }
        });

        // The same check, run whenever other code posts this notification.
        NotificationServer.instance.addObserver(gameObject, "checkDLCOwnershipNotification", () =>
        {
            if (checkDLCOwnership())
            {
                NotificationServer.instance.postNotification("InstalledDlcHasChanged");
            }
        });
    }
}

/*
 * Builds the scene the program runs, in code: one root object with the controllers, one child per
 * special character, and a Menu child whose children are its panels. Inspector fields get
 * TextAssets read from the data folder, or a test's own environment JSON. The root stays inactive
 * until every field is set. Unity runs Awake only when an object becomes active, so the Awake
 * methods that parse those files see them set.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The scene the editor would hold: its objects, their components and inspector values, with the
/// data files as TextAssets. Objects are built as a scene loads them: inactive, filled, then activated.
/// </summary>
public static class GameScene
{
	public static TextAsset data(string fileName)
	{
		// Files are read from a data folder under the program's base directory, not the working
		// directory, and a missing file throws here.
		return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", fileName)));
	}

	/// <summary>
	/// A test may hand in other environment settings; the start uses the data file's.
	/// </summary>
	public static GameObject build(string environmentJson = null)
	{
		var root = new GameObject("GameController");
		root.SetActive(false);
		var game = root.AddComponent<GameController>();
		// A non-null argument is used as the JSON text itself, not as a file name.
		root.AddComponent<EnvironmentController>().environmentFile = environmentJson == null ? data("environment.json") : new TextAsset(environmentJson);
		root.AddComponent<LocalizationController>().stringsFile = data("strings.json");
		root.AddComponent<EconomyController>().economyData = data("economy.txt");
		root.AddComponent<ControllerSupportManager>();

		root.AddComponent<AppsFlyerController>();
		root.AddComponent<DLCController>().dlcDataFiles = new[] { data("dlc_pilot_pack.json") };

		var roster = root.AddComponent<SpecialCharacterController>();
		// Characters join orderedCharacters in the order they are created here. Each unlocker goes
		// on its character's own object, because SpecialCharacter and SimpleCharacterUnlocker find
		// each other with GetComponent. Piggy gets no unlocker, so canBePurchased is true for it.
		character(root, roster, "goodguy_piggy");
		character(root, roster, "goodguy_wingcat").AddComponent<WingcatPointDoubler>();
		var selneTia = character(root, roster, "goodguy_selnetia").AddComponent<SelneTiaUnlocker>();
		selneTia.playableCharacter = "goodguy_piggy";
		selneTia.enemiesToKill = new[] { "boss_kraken", "boss_hydra" };
		character(root, roster, "goodguy_zombunnie").AddComponent<ZombunnieUnlocker>().playableCharacter = "goodguy_wingcat";
		var dramaLlama = character(root, roster, "goodguy_dramallama").AddComponent<DramaLlamaUnlocker>();
		dramaLlama.playableCharacterA = "goodguy_piggy";
		dramaLlama.playableCharacterB = "goodguy_wingcat";

		// MenuController finds panels with Transform.Find on their name, so each panel must be a
		// direct child of Menu.
		var menu = child(root, "Menu");
		game.menuController = menu.AddComponent<MenuController>();
		foreach (var panelName in new[] { "FireModesPanel", "darkDropTickets", "AdRemovalConfirmPanel", "PurchaseTicketsErrorPanel", "TimesTwoPanel" })
		{
			panel(menu, panelName);
		}
		// The game-over screen's offers.
		var pilotPack = panel(menu, "PilotPackOffer");
		// The offer and its panel component share one object, and the offer is given the panel
		// component directly.
		pilotPack.AddComponent<PilotPackOffer>().panel = pilotPack.AddComponent<PilotPackOfferPanel>();
		var removeAds = panel(menu, "GameOverRemoveAds");
		// The price label is a plain child rather than a panel, so it has no PanelMover and starts
		// active.
		removeAds.AddComponent<RemoveAdsOffer>().priceLabel = child(removeAds, "PriceLabel").AddComponent<UnityEngine.UI.Text>();
		panel(menu, "ShootButtonBanner").AddComponent<ShowShootButton>();

		root.SetActive(true);
		return root;
	}

	static GameObject child(GameObject parent, string name)
	{
		var g = new GameObject(name);
		g.transform.parent = parent.transform;
		return g;
	}

	static GameObject character(GameObject root, SpecialCharacterController roster, string characterID)
	{
		var g = child(root, characterID);
		var character = g.AddComponent<SpecialCharacter>();
		character.characterID = characterID;
		roster.orderedCharacters.Add(character);
		return g;
	}

	// Panels start out of view.
	static GameObject panel(GameObject menu, string name)
	{
		// PanelMover.moveIn activates this object and deactivates it again if the move-in is
		// cancelled.
		var g = child(menu, name);
		g.SetActive(false);
		g.AddComponent<PanelMover>();
		return g;
	}
}

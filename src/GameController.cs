using UnityEngine;

public class GameController : SingletonMono<GameController>
{
	public MenuController menuController;
	public string currentCharacterKey;

	/// <summary>
	/// The game's start: every controller on this object and below bootstraps, then all are told
	/// that bootstrapping is complete.
	/// </summary>
	void Start()
	{
		MDebug.LogBlue("[GameController] Bootstrapping...");
		BroadcastMessage("bootstrap", SendMessageOptions.DontRequireReceiver);
		NotificationServer.instance.postNotification("BootstrapDidCompleteNotification");
		BroadcastMessage("bootstrapDidComplete", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// A run with this character: the score starts at zero and its unlockers watch.
	/// </summary>
	public void startGame(string characterKey)
	{
		currentCharacterKey = characterKey;
		EconomyController.resetCurrentScore();
		SpecialCharacterController.instance.activateUnlockers(characterKey);
	}

	public bool isDemoBuild()
	{
		return EnvironmentController.boolForKey("demoBuild");
	}

	public void showPanelWithName(string panelName, float delay)
	{
		menuController.showPanelWithName(panelName, delay);
	}

	public void hidePanelWithName(string panelName)
	{
		menuController.hidePanelWithName(panelName);
	}
}

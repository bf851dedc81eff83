using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fresh start on the example's scene, through its first frame (the game's boot).
/// </summary>
public static class TestScene
{
	public static GameObject boot(string environmentJson = null)
	{
		EngineLoop.Reset();
		var root = GameScene.build(environmentJson);
		EngineLoop.Step(0.1f);
		return root;
	}

	public static GameObject panel(string panelName)
	{
		return GameController.instance.menuController.transform.Find(panelName).gameObject;
	}
}

/// <summary>
/// Records the boot messages and notifications it is sent, in order.
/// </summary>
public class Probe : MonoBehaviour
{
	public List<string> heard = new List<string>();

	void bootstrap()
	{
		heard.Add("bootstrap");
	}

	void bootstrapDidComplete()
	{
		heard.Add("bootstrapDidComplete");
	}

	public void listenFor(string notificationName)
	{
		NotificationServer.instance.addObserver(gameObject, notificationName, () => { heard.Add(notificationName); });
	}

	// A panel that turns its moving in down.
	void panelWillMoveIn()
	{
		GetComponent<PanelMover>().cancelMoveIn();
	}
}

using UnityEngine;

/// <summary>
/// The menu's panels are its direct children, each with a PanelMover, found by name.
/// </summary>
public class MenuController : MonoBehaviour
{
	public void showPanelWithName(string panelName, float delay)
	{
		PanelMover panel = panelWithName(panelName);
		AnimationHelper.playAfterDelay(this, delay, () => { panel.moveIn(); });
	}

	public void hidePanelWithName(string panelName)
	{
		panelWithName(panelName).moveOut();
	}

	public void showFireModes()
	{
		showPanelWithName("FireModesPanel", 0f);
	}

	private PanelMover panelWithName(string panelName)
	{
		return transform.Find(panelName).GetComponent<PanelMover>();
	}
}

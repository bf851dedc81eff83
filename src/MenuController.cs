using System.Linq;
using UnityEngine;
using My;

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

	/// <summary>
	/// The game-over screen's offers: those that need to show go before those that want to. The
	/// first is shown, and when it need not be alone, so is each later one that need not be alone.
	/// </summary>
	public void showOffers()
	{
		OfferPanel[] offers = GetComponentsInChildren<OfferPanel>(true);
		foreach (OfferPanel offer in offers)
		{
			offer.reset();
		}
		OfferPanel[] chosen = offers.Where((o) => o.currentState == OfferPanelShowState.needsToShow)
			.Concat(offers.Where((o) => o.currentState == OfferPanelShowState.wantsToShow)).ToArray();
		for (int i = 0; i < chosen.Length; i++)
		{
			if (i > 0 && (chosen[0].mustBeAlone() || chosen[i].mustBeAlone()))
			{
				continue;
			}
			chosen[i].GetComponent<PanelMover>().moveIn();
			if (chosen[i].gameObject.activeSelf)
			{
				chosen[i].offerWasShown();
			}
		}
	}

	private PanelMover panelWithName(string panelName)
	{
		return transform.Find(panelName).GetComponent<PanelMover>();
	}
}

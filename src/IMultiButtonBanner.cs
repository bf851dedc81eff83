using UnityEngine.UI;

/// <summary>
/// A banner with several buttons, in the order focus moves through them.
/// </summary>
public interface IMultiButtonBanner
{
	Selectable[] GetOrderedBannerButtons();
}

using UnityEngine;

namespace My
{
	public enum OfferPanelShowState
	{
		doNotShow,
		wantsToShow,
		needsToShow,
	}

	/// <summary>
	/// An offer on the game-over screen. reset decides its currentState; the menu shows those that
	/// need to, then those that want to, and tells each shown one offerWasShown.
	/// </summary>
	public abstract class OfferPanel : MonoBehaviour
	{
		public OfferPanelShowState currentState;

		public abstract void reset();

		public abstract bool mustBeAlone();

		public abstract void offerWasShown();

		/// <summary>
		/// A banner with buttons of its own needs nothing here.
		/// </summary>
		public virtual void offerButtonWasPressed()
		{
		}
	}
}

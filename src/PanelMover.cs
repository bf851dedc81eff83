using UnityEngine;

/// <summary>
/// Moves its panel in and out. A panel told panelWillMoveIn may call cancelMoveIn to stay out.
/// </summary>
public class PanelMover : MonoBehaviour
{
	private bool moveInCancelled;

	public void moveIn()
	{
		moveInCancelled = false;
		gameObject.SetActive(true);
		SendMessage("panelWillMoveIn", SendMessageOptions.DontRequireReceiver);
		if (moveInCancelled)
		{
			gameObject.SetActive(false);
		}
	}

	public void cancelMoveIn()
	{
		moveInCancelled = true;
	}

	public void moveOut()
	{
		gameObject.SetActive(false);
	}
}

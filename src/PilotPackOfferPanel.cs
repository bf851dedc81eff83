using UnityEngine;

/// <summary>
/// Shows the item pack on offer.
/// </summary>
public class PilotPackOfferPanel : MonoBehaviour
{
	public string itemPackID;
}

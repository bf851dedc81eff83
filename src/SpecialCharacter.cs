using UnityEngine;

public class SpecialCharacter : MonoBehaviour
{
	public string characterID;

	/// <summary>
	/// A character with an unlocker is won in play, not bought.
	/// </summary>
	public bool canBePurchased()
	{
		return GetComponent<SimpleCharacterUnlocker>() == null;
	}
}

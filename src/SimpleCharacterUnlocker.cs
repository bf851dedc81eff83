using UnityEngine;

/// <summary>
/// Sits beside a SpecialCharacter and unlocks it when the player does what it watches for, in a
/// run with a playable character it activates for.
/// </summary>
public abstract class SimpleCharacterUnlocker : MonoBehaviour
{
	public abstract bool shouldActivateForPlayableCharacter(string characterID);

	public abstract void activateUnlocker();

	public abstract void deactivateUnlocker();

	/// <summary>
	/// Only while its character is still locked.
	/// </summary>
	public bool shouldStayActive()
	{
		return !EconomyController.isItemUnlocked(GetComponent<SpecialCharacter>().characterID);
	}

	public void unlockMyCharacter()
	{
		string characterID = GetComponent<SpecialCharacter>().characterID;
		MDebug.LogBlue("[SimpleCharacterUnlocker] Unlocking " + characterID);
		EconomyController.unlockItem(characterID);
		deactivateUnlocker();
	}
}

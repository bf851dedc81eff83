using System.Collections.Generic;
using UnityEngine;

public class SpecialCharacterController : SingletonMono<SpecialCharacterController>
{
	public List<SpecialCharacter> orderedCharacters = new List<SpecialCharacter>();

	/// <summary>
	/// Drops the unlockers of the run before, then activates those for this run's character whose
	/// character is still locked.
	/// </summary>
	public void activateUnlockers(string characterKey)
	{
		string playableCharacter = characterKey.ToLower();
		foreach (SpecialCharacter character in orderedCharacters)
		{
			SimpleCharacterUnlocker unlocker = character.GetComponent<SimpleCharacterUnlocker>();
			if (unlocker == null)
			{
				continue;
			}
			unlocker.deactivateUnlocker();
			if (unlocker.shouldStayActive() && unlocker.shouldActivateForPlayableCharacter(playableCharacter))
			{
				unlocker.activateUnlocker();
			}
		}
	}
}

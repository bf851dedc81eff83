/*
 * Holds three string keys for secret, unlocked and external URL info.
 */
using UnityEngine;

public class SpecialCharacterInformation : MonoBehaviour {

	public string secretInfoKey = "NOT_AVAILABLE_IN_MACHINE";
	
	public string unlockedInfoKey = string.Empty;
	
	public string externalURLKey = string.Empty;
	
}

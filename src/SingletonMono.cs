using UnityEngine;

/// <summary>
/// A component the scene holds one of; instance finds it there when unset or destroyed.
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T sharedInstance;

	public static T instance
	{
		get
		{
			if (!sharedInstance)
			{
				sharedInstance = FindObjectOfType<T>();
			}
			return sharedInstance;
		}
	}
}

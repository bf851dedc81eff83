using UnityEngine;

/// <summary>
/// An enemy; it is the object of the EnemyDidDieNotification posted when it dies.
/// </summary>
public class EnemyController : MonoBehaviour
{
	public string enemyID;
	public int scoreValue;
}

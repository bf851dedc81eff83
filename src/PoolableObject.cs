/*
 * When taken from a pool with a positive timeToLive, it deactivates its GameObject after that many
 * seconds.
 */
using UnityEngine;
using Ellavex;

public class PoolableObject : MonoBehaviourThatPools
{
	public float timeToLive = -1;

	public override void OnExitPool (MonoBehaviourObjectPool pool)
	{
		if (timeToLive > 0)
		{
			AnimationHelper.playAfterDelay (this, timeToLive, ()=>{ gameObject.SetActive (false); } );
		}
	}
}

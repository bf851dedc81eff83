using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs an action later as a coroutine of the given behaviour, so it stops with that behaviour's object.
/// </summary>
public static class AnimationHelper
{
	public static void playOnNextFrame(MonoBehaviour host, Action action)
	{
		host.StartCoroutine(runOnNextFrame(action));
	}

	public static void playAfterDelay(MonoBehaviour host, float delay, Action action)
	{
		host.StartCoroutine(runAfterDelay(delay, action));
	}

	private static IEnumerator runOnNextFrame(Action action)
	{
		yield return null;
		action();
	}

	private static IEnumerator runAfterDelay(float delay, Action action)
	{
		yield return new WaitForSeconds(delay);
		action();
	}
}

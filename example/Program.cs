using UnityEngine;

/// <summary>
/// The start: does the engine's part and no more. It loads the scene, then runs five seconds of
/// frames at 30 a second, so the game boots and its log lines show.
/// </summary>
public static class Program
{
	public static void Main()
	{
		GameScene.build();
		for (int frame = 0; frame < 150; frame++)
		{
			EngineLoop.Step(1f / 30f);
		}
	}
}

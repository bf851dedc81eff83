/*
 * Covers two things: character unlocks driven by game notifications, and the wingcat score
 * doubler. Each test boots the scene, starts a character through GameController.startGame, and
 * posts notifications through NotificationServer. It then asserts on unlock flags and scores in
 * player data. The enemy helper adds an EnemyController to a new scene object, so that a death
 * notification can carry it.
 */
using UnityEngine;
using Xunit;

public class CharacterTests
{
	/// <summary>
	/// Creates a new scene object with an EnemyController whose enemyID and scoreValue are set
	/// (score 10 unless given). It is passed as the note of EnemyDidDieNotification.
	/// </summary>
	static EnemyController enemy(string enemyID, int scoreValue = 10)
	{
		var controller = new GameObject(enemyID).AddComponent<EnemyController>();
		controller.enemyID = enemyID;
		controller.scoreValue = scoreValue;
		return controller;
	}

	static void post(string notificationName, object note = null)
	{
		NotificationServer.instance.postNotification(notificationName, note);
	}

	[Fact]
	public void selneTiaUnlocksOnceWhenThePlayableCharacterKillsAListedEnemy()
	{
		TestScene.boot();
		var kraken = enemy("Boss_KRAKEN");
		// The IDs are given in mixed case here (GoodGuy_Piggy, Boss_KRAKEN) and in lower case in
		// other tests, and both are expected to match.
		GameController.instance.startGame("goodguy_wingcat");
		post("EnemyDidDieNotification", kraken);
		Assert.False(EconomyController.isItemUnlocked("goodguy_selnetia"));

		GameController.instance.startGame("GoodGuy_Piggy");
		// A grunt is not a listed enemy, so killing one unlocks nothing.
		post("EnemyDidDieNotification", enemy("grunt"));
		Assert.False(EconomyController.isItemUnlocked("goodguy_selnetia"));
		post("EnemyDidDieNotification", kraken);
		Assert.True(EconomyController.isItemUnlocked("goodguy_selnetia"));

		// Unlocked, it stops watching.
		EconomyController.setPlayerStringForKey("ItemUnlocked_goodguy_selnetia", "NO");
		post("EnemyDidDieNotification", kraken);
		Assert.False(EconomyController.isItemUnlocked("goodguy_selnetia"));
	}

	[Fact]
	public void zombunnieUnlocksOnDyingWithNoScore()
	{
		TestScene.boot();
		GameController.instance.startGame("goodguy_wingcat");
		// With a score of 1, dying does not unlock Zombunnie. The second startGame is expected to
		// reset the score to 0, so the next death does unlock it.
		EconomyController.incrementCurrentScore(1);
		post("PlayerDidDieNotification");
		Assert.False(EconomyController.isItemUnlocked("goodguy_zombunnie"));

		GameController.instance.startGame("goodguy_wingcat");
		post("PlayerDidDieNotification");
		Assert.True(EconomyController.isItemUnlocked("goodguy_zombunnie"));
	}

	[Fact]
	public void dramaLlamaUnlocksOnceBothCharactersScoredWell()
	{
		TestScene.boot();
		GameController.instance.startGame("goodguy_piggy");
		post("PlayerDidGetGoodScoreNotification");
		// Piggy's good score is stored as a YES flag. The llama stays locked until wingcat also
		// scores, here with a high-score notification.
		Assert.Equal("YES", EconomyController.playerStringForKey("DramaLlamaUnlock_goodguy_piggy", null));
		Assert.False(EconomyController.isItemUnlocked("goodguy_dramallama"));

		GameController.instance.startGame("goodguy_wingcat");
		post("PlayerDidGetHighScoreNotification");
		Assert.True(EconomyController.isItemUnlocked("goodguy_dramallama"));
	}

	[Fact]
	public void startGameActivatesOnlyTheLockedMatchingUnlockers()
	{
		TestScene.boot();
		// Starting wingcat after piggy is expected to drop piggy's Selnetia watcher, so the hydra
		// kill unlocks nothing.
		GameController.instance.startGame("goodguy_piggy");
		GameController.instance.startGame("goodguy_wingcat");
		post("EnemyDidDieNotification", enemy("boss_hydra"));
		Assert.False(EconomyController.isItemUnlocked("goodguy_selnetia"));

		// Zombunnie is already unlocked when wingcat starts, so its unlocker is not activated.
		// After the flag is reset to NO, dying still unlocks nothing.
		EconomyController.unlockItem("goodguy_zombunnie");
		GameController.instance.startGame("goodguy_wingcat");
		EconomyController.setPlayerStringForKey("ItemUnlocked_goodguy_zombunnie", "NO");
		post("PlayerDidDieNotification");
		Assert.False(EconomyController.isItemUnlocked("goodguy_zombunnie"));
	}

	[Fact]
	public void wingcatDoublesEachKillWhileTheWingmanFlies()
	{
		var root = TestScene.boot();
		var doubler = root.GetComponentsInChildren<WingcatPointDoubler>()[0];
		var grunt = enemy("grunt", 50);
		GameController.instance.startGame("goodguy_wingcat");
		doubler.startWingman();
		// One frame after startWingman the TimesTwoPanel is shown.
		EngineLoop.Step(0.2f);
		Assert.True(TestScene.panel("TimesTwoPanel").activeSelf);
		post("EnemyDidDieNotification", grunt);
		// A death posted directly adds only the doubler's share. That is 50 while the wingman
		// flies and nothing once it has ended, so the score stays 50.
		Assert.Equal(50, EconomyController.playerScore());

		doubler.endWingman();
		Assert.False(TestScene.panel("TimesTwoPanel").activeSelf);
		post("EnemyDidDieNotification", grunt);
		Assert.Equal(50, EconomyController.playerScore());
	}
}

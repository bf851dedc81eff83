/*
 * Between startWingman and endWingman, adds each killed enemy's score value to the current score
 * and shows the times-two panel.
 */
using UnityEngine;

public class WingcatPointDoubler : MonoBehaviour
{

	public void startWingman()
	{
		NotificationServer.instance.addObserver( gameObject, "EnemyDidDieNotification", enemyDidDie );
		GameController.instance.menuController.showPanelWithName( "TimesTwoPanel", 0.1f );
	}

	public void endWingman()
	{
		// Unsubscribes with the same gameObject and notification name used in startWingman.
		NotificationServer.instance.removeObserver( gameObject, "EnemyDidDieNotification" );
		GameController.instance.menuController.hidePanelWithName( "TimesTwoPanel" );
	}


	void enemyDidDie( object note )
	{
		EnemyController enemy = note as EnemyController;
		EconomyController.incrementCurrentScore( enemy.scoreValue );
	}
}

/*
 * Unlocks this unlocker's character when an enemy whose ID appears in a configured list dies.
 * Activation subscribes to enemy death notifications and deactivation removes that subscription.
 */
using UnityEngine;

public class SelneTiaUnlocker : SimpleCharacterUnlocker 
{

    public string[] enemiesToKill;
    public string playableCharacter;

    override public bool shouldActivateForPlayableCharacter( string characterID )
    {

        if ( playableCharacter.ToLower() == characterID  )
        {
            return true;
        }


        return false;

    }

    override public void activateUnlocker() 
    {

        NotificationServer.instance.addObserver( gameObject, "EnemyDidDieNotification", enemyWasKilled );

    }

    override public void deactivateUnlocker() 
    {

        NotificationServer.instance.removeObserver( gameObject, "EnemyDidDieNotification" );

    }
    
    /// <summary>
    /// The note is treated as the dead EnemyController; its ID and each list entry are lowered
    /// before comparing, so matching ignores case, and the first hit unlocks and ends the search.
    /// </summary>
    private void enemyWasKilled( object note )
    {
        if ( shouldStayActive() == false )
        {
            return;
        }

        EnemyController enemy = note as EnemyController;

        string enemyName = enemy.enemyID.ToLower();

        for( int i = 0; i < enemiesToKill.Length; i ++ )
        {

            if ( enemyName == enemiesToKill[i].ToLower() )
            {
                unlockMyCharacter();
                return;
            }


        }

        
        


    }

    



}

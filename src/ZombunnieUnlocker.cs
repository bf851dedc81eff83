/*
 * Unlocks this unlocker's character when the player dies with a score of exactly zero, listening
 * for player death notifications while active.
 */
using UnityEngine;

public class ZombunnieUnlocker : SimpleCharacterUnlocker 
{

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

        NotificationServer.instance.addObserver( gameObject, "PlayerDidDieNotification", playerWasKilled );

    }

    override public void deactivateUnlocker() 
    {

        NotificationServer.instance.removeObserver( gameObject, "PlayerDidDieNotification" );

    }
    
    /// <summary>
    /// Does nothing unless shouldStayActive holds; a score of 1 or more at death leaves the
    /// character locked.
    /// </summary>
    private void playerWasKilled( )
    {
        if ( shouldStayActive() == false )
        {
            return;
        }

        int score = EconomyController.playerScore();

        if ( score == 0 )
        {
            unlockMyCharacter();
        }


    }

    



}

/*
 * Unlocks this unlocker's character after good or high scores have been earned while playing each
 * of two configured characters. Activation routes both score notifications to one handler, which
 * saves a flag keyed by the current character and then checks whether the flags for both
 * configured characters are set.
 */
using UnityEngine;

public class DramaLlamaUnlocker : SimpleCharacterUnlocker 
{

    public string playableCharacterA;
    public string playableCharacterB;

    /// <summary>
    /// characterID is compared as given while each configured name is lowered, so a match needs
    /// characterID to arrive in lower case.
    /// </summary>
    override public bool shouldActivateForPlayableCharacter( string characterID )
    {

        if ( playableCharacterA.ToLower() == characterID  )
        {
            return true;
        }

        if ( playableCharacterB.ToLower() == characterID )
        {
            return true;
        }


        return false;

    }

    override public void activateUnlocker() 
    {

        NotificationServer.instance.addObserver( gameObject, "PlayerDidGetHighScoreNotification", gotGoodScore );
        NotificationServer.instance.addObserver( gameObject, "PlayerDidGetGoodScoreNotification", gotGoodScore );

    }

    override public void deactivateUnlocker() 
    {

        NotificationServer.instance.removeObserver( gameObject, "PlayerDidGetHighScoreNotification" );
        NotificationServer.instance.removeObserver( gameObject, "PlayerDidGetGoodScoreNotification" );

    }
    
    /// <summary>
    /// Marks the current character before checking, e.g. current key X stores "YES" under
    /// DramaLlamaUnlock_X, then unlocks only once both configured characters have a stored flag.
    /// </summary>
    private void gotGoodScore( object note )
    {
        if ( shouldStayActive() == false )
        {
            return;
        }

        string currentCharacter = GameController.instance.currentCharacterKey;

        EconomyController.setPlayerStringForKey( "DramaLlamaUnlock_" + currentCharacter, "YES" );

        if ( shouldUnlock() )
        {
            unlockMyCharacter();            
        }
        


    }

    /// <summary>
    /// Unset keys come back as null; both stored values must parse as true for the unlock to
    /// happen.
    /// </summary>
    public bool shouldUnlock()
    {
        string a = EconomyController.playerStringForKey( "DramaLlamaUnlock_" + playableCharacterA, null );
        string b = EconomyController.playerStringForKey( "DramaLlamaUnlock_" + playableCharacterB, null );

        bool boolA = Ellavex.MathfExtensions.parseBool( a );
        bool boolB = Ellavex.MathfExtensions.parseBool( b );

        if ( boolA && boolB )
        {
            return true;
        }

        return false;
    }

    



}

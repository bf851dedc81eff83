public enum PlayerSegment
{
	buyer,
	goldenTicketBuyer,
	doublerBuyer,
}

/// <summary>
/// The kinds of buyer the player has been, kept in player data.
/// </summary>
public static class SegmentController
{
	public static void setPlayerInSegment(PlayerSegment segment)
	{
		MDebug.Log("[SegmentController] Player is in segment " + segment);
		EconomyController.setPlayerStringForKey("PlayerSegment_" + segment, "YES");
	}
}

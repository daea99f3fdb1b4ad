/// <summary>The dialog a room starts when first entered (D1_Rooms).</summary>
public enum enRoomDialog { none, bossLair, lastBoss, preBossLair, whiteThings }

/// <summary>
/// Enemy.Die scales score by difficulty: Easy ×1, Normal ×1.25, Hard ×2, Insane ×3.
/// </summary>
public enum enDifficulty { Easy, Normal, Hard, Insane }

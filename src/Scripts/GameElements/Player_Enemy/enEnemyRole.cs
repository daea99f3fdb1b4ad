/// <summary>An enemy's role in a group; map generation balances the roles of a room's enemies.</summary>
public enum enEnemyRole { meleeDps, rangedDps, healer }

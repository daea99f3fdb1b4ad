/// <summary>The kind of a hit: periodic (DoTs) and reaction (procs) trigger no on-attack effects; trap skips damage reduction.</summary>
public enum enAttackType { basic, melee, ranged, periodic, reaction, trap }

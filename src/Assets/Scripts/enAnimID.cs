/// <summary>Animation slots (AnimationHelper.animationDatas is indexed by them); empty means no animation.</summary>
public enum enAnimID
{
	idle,
	stand,
	run,
	walk,
	dash,
	death,
	decay,
	stunned,
	melee_1,
	melee_2,
	melee_left,
	melee_stab,
	melee_big,
	spin,
	blink,
	spell_targeted,
	spell_notarget,
	ranged_1,
	ranged_2,
	ranged_3,
	shoot,
	channel,
	empty
}

/// <summary>Attach points of a character (AnimationHelper.attachs is indexed by them).</summary>
public enum enAttach
{
	origin,
	chest,
	head,
	leftHand,
	rightHand,
	weapon,
	shield,
	leftFoot,
	rightFoot,
	shoulderLeft,
	shoulderRight,
	trinket
}

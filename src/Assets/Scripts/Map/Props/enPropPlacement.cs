/*
 * Names three prop placements, ground, onWall and nearPath, in NsMap.
 */
namespace NsMap
{
	public enum enPropPlacement { ground, onWall, nearPath }
}

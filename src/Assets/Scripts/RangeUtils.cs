/*
 * Distance and nearest-object helpers, measured on the horizontal plane by default. The object and
 * transform overloads return 9999 with a warning when either side is missing, so range checks
 * against them fail.
 */
using System.Linq;
using UnityEngine;

public static class RangeUtils
{

    public static float GetDist(GameObject a, GameObject b, bool ignoreY = true)
    {
        if (a && b)
        {
            return GetDist(a.transform.position, b.transform.position, ignoreY);
        }
        Debug.LogWarning("GetDist object was null!");
        return 9999;
    }
    public static float GetDist(Transform a, Transform b, bool ignoreY = true)
    {
        if (a && b)
        {
            return GetDist(a.position, b.position, ignoreY);
        }
        Debug.LogWarning("GetDist transform was null!");
        return 9999;
    }
    public static float GetDist(Vector3 a, Vector3 b, bool ignoreY = true)
    {
        // Vector3 is passed by value, so zeroing y changes only these copies; e.g. (0,5,0) to
        // (3,0,4) gives 5.
        if (ignoreY)
        {
            a[1] = 0;
            b[1] = 0;
        }
        return Vector3.Distance(a, b);
    }
    public static bool WithinRange(Entity self, Vector3 target, float rangeToCheck) //target is the position
    {
        // The comparison is strict, so a distance exactly equal to the range counts as out of
        // range.
        return GetDist(self.pos, target, true) < rangeToCheck;
    }

    //get closest enemy of this entity
    public static GameObject GetClosestEnemy(Entity ent)
    {
        return GetClosest(ent, ent.hostileTag);
    }

    //get closest object with specified tag to this entity
    public static GameObject GetClosest(Entity ent, string tag)
    {
        // Sorts every object with the tag by flat distance to ent's object and returns the
        // nearest, or null when no object has the tag.
        var enemies = GameObject.FindGameObjectsWithTag(tag).Select(e => new { d = GetDist(ent.go, e, true), e }).OrderBy(a => a.d).Select(a => a.e);
        var nearest = enemies.Count() < 1 ? null : enemies.First();
        return nearest;
    }
}

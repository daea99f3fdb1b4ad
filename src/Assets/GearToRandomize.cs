/*
 * Picks one gear from a pool. Null entries are dropped. Each gear gets a 0.8 bonus when
 * Random.value beats rarity/10, plus fresh noise. The top score wins, and null is returned when
 * nothing is left.
 */
using System.Linq;
using UnityEngine;

namespace NsGear
{
    [System.Serializable]
    public struct GearToRandomize
    {
        public float chanceToNotHave;
        public Gear[] gears;

        public Gear PickOne()
        {
            Gear[] shuffled = gears
                .Where(g => g != null)
                .Select(g => new { g = g, r = g.rarity / 10f < Random.value ? 0.8f : 0f })
                .OrderByDescending(a => a.r + Random.value).Select(a => a.g).ToArray();
            

            if (shuffled.Length > 0)
            {
                return shuffled[0];
            }

            return null;
        }
    }
}

/*
 * Generates a roughly round, connected set of tile positions around the origin. CreateGrid sweeps
 * outward step by step. It always takes tiles within centerMinSize of the origin, and it adds
 * farther tiles by chance, but only if they touch a tile already taken. Passes repeat until the
 * tile cap is reached or three passes have added nothing. ConnectedTiles counts the four-way
 * neighbours used in that chance.
 */
using UnityEngine;
using System.Collections.Generic;

public static class RandomGrid {

    public static Vector2[] CreateGrid(float size, int maxTileAmount = -1, float connectedness = 1, float centerMinSize = 1, float centerBias = 1)
    {
        // Default cap: with size 5, this gives (10^2)/2 = 50 tiles.
        if (maxTileAmount <= 0) {
            maxTileAmount = (int)(Mathf.Pow(size * 2, 2) / 2);
        }

        // Clamped to at least 0.1, so the origin (distance 0) is always accepted and later tiles
        // have a neighbour to connect to.
        centerMinSize = Mathf.Max(centerMinSize, 0.1f);

        List<Vector2> tiles = new List<Vector2>();

        // Counts passes that added no tile, not only consecutive ones. After three such passes the
        // loop stops even below the cap.
        int symmetryExceptions = 0;
        int maxSymmetryExceptions = 3;
        while (tiles.Count < maxTileAmount && symmetryExceptions < maxSymmetryExceptions)
        {
            int tilesBeforePass = tiles.Count;
            for (int i = 0; i < size; i++) {
                if (tiles.Count >= maxTileAmount) {
                    break;
                }
                for (int j = 0; j < i + 1; j++) {
                    for (int k = -1; k < 2; k += 2) {
                        for (int dir = 0; dir < 4; dir++) {

                            if (tiles.Count >= maxTileAmount) {
                                break;
                            }

                            // The position is i steps along direction dir plus j steps along
                            // direction dir+1, with k choosing the sign of the second part.
                            Vector2 rndPos = VectorUtility.DirFromIndexV2(dir) * i + (VectorUtility.DirFromIndexV2(dir + 1) * j) * k;

                            if (tiles.Contains(rndPos)) continue;

                            if (rndPos.magnitude > size) continue;

                            int connectedTiles = ConnectedTiles(tiles.ToArray(), rndPos);
                            float dist = rndPos.magnitude;

                            if (dist <= centerMinSize)
                            {
                                tiles.Add(rndPos);
                                continue;
                            }

                            float constChance = 0.4f;
                            // Example with centerBias 1, size 10, dist 5 and two neighbours at
                            // connectedness 1: 0.5 - 0.5 = 0, bonus (2-1)*1/5 = 0.2, so the chance
                            // is 0.4 + 0 + 0.2 = 0.6. A single neighbour adds no bonus.
                            float past1Chance = (centerBias / 2 - centerBias * dist / size);
                            float bonusChance = (connectedTiles - 1) * connectedness / 5;
                            float chance = constChance + past1Chance + bonusChance;

                            if (connectedTiles > 0 && chance > Random.value)
                            {
                                tiles.Add(rndPos);
                            }
                        }
                    }
                }
            }
            if (tiles.Count == tilesBeforePass)
            {
                symmetryExceptions++;
            }
        }

        return tiles.ToArray();
    }

    /// <summary>
    /// Counts how many tiles sit exactly one direction offset away from pos. A duplicated tile in
    /// the array is counted once per copy.
    /// </summary>
    public static int ConnectedTiles(Vector2[] tiles, Vector2 pos)
    {
        int result = 0;
        for (int i = 0; i < 4; i++)
        {
            Vector2 dirToCheck = VectorUtility.DirFromIndexV2(i);
            foreach (var item in tiles)
            {
                if (item - pos == dirToCheck)
                {
                    result++;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// True when targetTile is exactly one of the four direction offsets away from pos.
    /// </summary>
    public static bool ConnectedToGivenTile(Vector2 pos, Vector2 targetTile)
    {
        for (int i = 0; i < 4; i++)
        {
            if (pos + VectorUtility.DirFromIndexV2(i) == targetTile)
            {
                return true;
            }
        }
        return false;
    }
}

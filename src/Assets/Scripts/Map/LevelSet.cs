/*
 * Inspector data for a group of levels: their music, the scene or random-map settings for each
 * level, and the pools of items, enchants, shrine buffs and shrine gears, plus a range for the
 * item count. It holds no logic.
 */
using UnityEngine;
using NsGear;

namespace NsMap
{
    public class LevelSet : MonoBehaviour
    {
        public SoundPrefab levelSetMusic;
        public Level[] levels;
        public ItemSetPrefab itemsAvailable;
        public EnchantSet enchantsAvailable;
        public BuffSetPrefab shrineBuffsAvailable;
        public ItemSetPrefab shrineGearsAvailable;
        public IntWithRange amountOfItems;

        /// <summary>
        /// Serializable so that Unity shows and saves each Level entry in the inspector.
        /// </summary>
        [System.Serializable]
        public struct Level
        {
            public MapRandomGeneration randomMap;
            public string sceneName;
            public DialogPrefab roomStartDialogPrefab;
            public SoundPrefab levelMusic;
            public DialogPrefab bookDialog;
        }
    }
}

/*
 * Rewrites its Text each frame in battle scenes with chapter, part, difficulty and score; outside
 * battle scenes the last text stays.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NsGUI {
    [RequireComponent(typeof(Text))]
    public class GameStatusText : MonoBehaviour {
        private Text textComponent;

        void Awake() {
            textComponent = GetComponent<Text>();
        }

        void Update() {
            if (GameC.isBattleScene) {
                textComponent.text = string.Format("Chapter {0} - Part {1}\n{2}\nScore: {3}", GameC.inst.chapterIndex, GameC.inst.nextLevelIndex, SettingManager.inst.settings.difficulty, GameC.inst.score);
            }
        }
    }
}

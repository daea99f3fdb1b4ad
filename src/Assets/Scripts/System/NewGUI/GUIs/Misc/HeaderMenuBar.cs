/*
 * Shows its canvas only in battle scenes, rechecked every frame.
 */
using UnityEngine;

namespace NsGUI {
    public class HeaderMenuBar : MonoBehaviour {
        private Canvas canvas;
        private void Awake() {
            canvas = GetComponent<Canvas>();
        }

        private void Update() {
            canvas.enabled = GameC.isBattleScene;
        }
    }
}

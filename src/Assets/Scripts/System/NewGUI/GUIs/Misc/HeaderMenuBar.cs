using UnityEngine;

namespace NsGUI {
    public class HeaderMenuBar : MonoBehaviour {
        private Canvas c;
        private void Awake() {
            c = GetComponent<Canvas>();
        }

        private void Update() {
            c.enabled = GameC.isBattleScene;
        }
    }
}

/*
 * Links a scrollbar to the difficulty setting: Start maps the stored level to level/3, and moving
 * the bar maps back by truncating value*3, so 0.5 gives level 1, which is saved.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NsGUI {
    public class DifficultySlider : MonoBehaviour {
        public Text text;
        public Scrollbar bar;
        
        public string baseText = "Difficulty: ";

        public void Start() {
            var value = SettingManager.inst.settings.difficulty;
            ChangeDifficulty(value);
            bar.value = (int)value / 3f;
        }

        public void ChangeDifficulty(float value) {
            ChangeDifficulty((enDifficulty)((int)(value * 3f)));
        }
        public void ChangeDifficulty(enDifficulty difficulty) {
            text.text = baseText + difficulty.ToString();
            SettingManager.inst.SetDifficulty((int)difficulty);
        }
    }
}

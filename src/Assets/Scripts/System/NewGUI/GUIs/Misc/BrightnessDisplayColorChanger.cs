/*
 * Shows a grey swatch for the gamma setting, from grey 0.2 at gamma 0 to white at gamma 1; Start
 * syncs the slider to the saved value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NsGUI {
    public class BrightnessDisplayColorChanger : MonoBehaviour {
        public Image img;
        public Slider slider;
        
        void Start() {
            float value = SettingManager.inst.settings.gammaCorrection;
            ChangeColor(value);
            slider.value = value;
        }

        public void ChangeColor(float gamma) {
            float c = gamma * 0.8f + 0.2f;
            img.color = new Color(c, c, c, 1f);
        }
    }
}

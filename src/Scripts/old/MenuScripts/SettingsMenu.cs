/*
 * Connects four settings sliders to SettingManager. Start caches SettingManager.inst and copies
 * the stored gamma and volume values into the sliders. Each Change method passes a new value to
 * the matching SettingManager setter.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NsGUI
{
    public class SettingsMenu : MonoBehaviour
    {
        SettingManager setManager;

        public Slider brightnessSlider;
        public Slider masterVolumeSlider;
        public Slider musicVolumeSlider;
        public Slider effectVolumeSlider;

        void Start()
        {
            setManager = SettingManager.inst;
            // The sliders are filled in order. An unassigned slider throws, the catch only logs,
            // and every slider after it keeps its scene value.
            try
            {
                brightnessSlider.value = setManager.settings.gammaCorrection;
                masterVolumeSlider.value = setManager.settings.masterVolume;
                musicVolumeSlider.value = setManager.settings.musicVolume;
                effectVolumeSlider.value = setManager.settings.effectVolume;
            }
            catch
            {
                Debug.Log("Some sliders were not defined for SettingsMenu");
            }
        }

        public void ChangeMasterVolume(float value)
        {
            setManager.SetMasterVolume(value);
        }

        public void ChangeMusicVolume(float value)
        {
            setManager.SetMusicVolume(value);
        }

        public void ChangeEffectVolume(float value)
        {
            setManager.SetEffectVolume(value);
        }

        public void ChangeBrightness(float value)
        {
            // Skips the update when no SettingManager was cached.
            if (setManager)
            {
                setManager.SetGammaCorrection(value);
            }
        }
    }
}

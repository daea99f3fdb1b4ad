/*
 * Keeps player settings loaded from the "Settings" XML file, with defaults when loading fails.
 * Each setter updates the Settings object and marks it changed. Update then writes it to disk, at
 * most about once per second. Gamma is applied to the ambient light and every LightControl at
 * startup, on each level load and on every gamma change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class SettingManager : Singleton<SettingManager>
{
	private bool settingsChanged;
	private float timer;
	
	public Settings settings;
	
	private void Awake()
	{
		if (inst != this)
		{
			return;
		}
		
		var s = XMLTools.Load<Settings>("Settings");
		
		if(s != null)
			settings = s;
		else 
		{settings = new Settings(); Debug.Log("Failed to load settings");}
		
		ApplyGammaCorrection();
	}
	
	private void OnLevelWasLoaded()
	{
		ApplyGammaCorrection();
	}
	
	void Update()
	{
		timer += Time.deltaTime;
		// The timer keeps growing while nothing changes. The first change after a quiet second is
		// therefore saved on the next frame. Further changes wait until another second has passed.
		if(settingsChanged && timer > 1f)
		{
			timer = 0f;
			settingsChanged = false;
			SaveSettings();
		}
	}
	
	public void SetGammaCorrection(float value)
	{
		settings.gammaCorrection = value;
		ApplyGammaCorrection();
		settingsChanged = true;
	}
	
	public void SetMasterVolume(float value)
	{
		settings.masterVolume = value;
		settingsChanged = true;
	}
	public void SetMusicVolume(float value)
	{
		settings.musicVolume = value;
		settingsChanged = true;
	}
	public void SetEffectVolume(float value)
	{
		settings.effectVolume = value;
		settingsChanged = true;
	}
	public void SetDifficulty(int value)
	{
		settings.difficulty = (enDifficulty)value;
		settingsChanged = true;
	}
	
	public void BrightnessFadeFromBlack(float fadeTime = 1.5f)
	{
		StartCoroutine(BrightnessSlideCoroutine(fadeTime));
	}
	
	/// <summary>
	/// Sets gamma to -0.5 and waits 5% of fadeTime. It then raises the multiplier from -0.5 to 1 at
	/// 1.5/fadeTime per second, so the ramp takes about fadeTime. For example, brightness 0.2 moves
	/// from -0.1 to 0.2. Each step marks the settings changed.
	/// </summary>
	private IEnumerator BrightnessSlideCoroutine(float fadeTime)
	{
		
		float brightness = settings.gammaCorrection;
		float multiplier = -0.5f;
		SetGammaCorrection(-0.5f);
		
		yield return new WaitForSeconds(fadeTime * 0.05f);
		
		while(multiplier < 1f)
		{
			multiplier += (Time.deltaTime/fadeTime) * 1.5f;
			SetGammaCorrection(brightness * multiplier);
			yield return null;
		}
		SetGammaCorrection(brightness);
	}
	
	public void ApplyGammaCorrection()
	{
		// The default gamma 0.2 gives an ambient grey of 0.07.
		var value = 0.05f + settings.gammaCorrection * 0.1f;
		RenderSettings.ambientLight = new Color(value, value, value);
		
		foreach(LightControl l in FindObjectsOfType<LightControl>())
		{
			l.SetupLighting();
		}
	}
	
	public void SaveSettings()
	{
		XMLTools.Save(settings, "Settings");
	}
	
	[System.Serializable]
	public class Settings
	{
		public float masterVolume;
		public float musicVolume;
		public float effectVolume;
		public float gammaCorrection;
		public enDifficulty difficulty;
		
		public Settings()
		{
			masterVolume = 0.7f;
			musicVolume = 1f;
			effectVolume = 1f;
			gammaCorrection = 0.2f;
			difficulty = enDifficulty.Normal;
		}
	}
}

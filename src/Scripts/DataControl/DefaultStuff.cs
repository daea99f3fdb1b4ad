/*
 * Holds one shared set of default assets as serialized fields on a singleton: icons, sounds, skill
 * sound sets, buff effects, GUI styles, background images and prefabs. Other code reads them
 * through DefaultStuff.inst, as the shrine shop does for its background. Each group sits in a
 * [Serializable] struct, so the Unity inspector shows it as a foldout. The class does nothing with
 * these values, so each one is whatever was assigned in the inspector.
 */
using NsGear;
using NsGUI;
using System;
using UnityEngine;

public class DefaultStuff : Singleton<DefaultStuff>
{
    /*DefaultStuff
    * singleton object
    * Contains set default resources
    */
    #region DEFAULT STUFF

    public Texture2D skillIcon;
    public Texture2D itemIcon;
    public Texture2D weaponIcon;
    public Texture2D armorIcon;
    public Texture2D loadingScreenImage;

	[Serializable]
	public struct MapIcons
	{
		public Texture2D entrance;
		public Texture2D outPost;
		public Texture2D shrine;
		public Texture2D boss;
		public Texture2D special;
		public Texture2D quest;
	}
	/// <summary>
	/// Structs are copied when read, so code that copies mapIcons into a local and changes it
	/// leaves the singleton's values untouched.
	/// </summary>
	public MapIcons mapIcons;

	[Serializable]
	public struct DefaultSounds
	{
		public SoundPrefab wayPoint;
		public SoundPrefab buttonPress;
		public SoundPrefab interact;
	}
	public DefaultSounds sounds;

	[Serializable]
	public struct DefaultSkillSoundSets
	{
		public SkillSoundSet blade;
		public SkillSoundSet blunt;
		public SkillSoundSet spell;
		public SkillSoundSet dash;
		public SkillSoundSet buff;
	}
	public DefaultSkillSoundSets skillSoundSets;

	[Serializable]
	public struct DefaultBuffEffects
	{
		public GameObject stunned;
		public GameObject speed;
		public GameObject absorb;
		public GameObject slow;
	}
	public DefaultBuffEffects buffEffects;
	/// <summary>
	/// This field sits beside buffEffects rather than inside it, so it is read as
	/// DefaultStuff.inst.defaultDamageTakenEffect.
	/// </summary>
	public GameObject defaultDamageTakenEffect;

  [Serializable]
	public struct DefaultGUIStyles
	{
		public GUIStylePrefab damageFloatingText;
		public GUIStylePrefab healingFloatingText;
		public GUIStylePrefab floatingText;
		public GUIStylePrefab toolTip;
	}
	public DefaultGUIStyles guiStyles;

  [Serializable]
  public struct DefaultBgImages
  {
      public Texture2D shrineBg;
      public Texture2D shopBg;
  }
  public DefaultBgImages defaultBgImages;

  [Serializable]
	public struct DefaultPrefabs
	{
		public ShrineGUIn shrineGUI;
        public VendorGUI vendorGUI;
		public ShrineGear playerOpShrinebuff;
        public LevelClearedMessage levelClearMessage;
        public GameObject roundShadowObj;
        public GameObject groundParticlesObj;
    }
	public DefaultPrefabs prefabs;

	public NsGear.EnchantSet defaultEnchantSet;
	public HealthBarNewUI healthBarPrefab;
	public Item healthPotionPrefab;

    #endregion
}

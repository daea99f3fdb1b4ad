/*
 * Shows one skill slot: icon, tooltip, a cooldown overlay and a no-mana marker. Awake finds the
 * child named Cooldown and hides it, Update resizes and toggles the overlay from the bound skill
 * each frame, and SetSkill binds or clears the skill.
 */
using UnityEngine;
using UnityEngine.UI;
using NsSkill;

namespace NsGUI
{
	/// <summary>
	/// Skill rect behaviour.
	/// </summary>
	public class SkillRect : MonoBehaviour
	{
		[HideInInspector]
		public Skill skill;
		public Image img;
		public ToolTip toolTip;
		
		private RectTransform cdRect;
		private Image cdImg;
		public Image noMana;
		
		void Awake()
		{
			cdRect = transform.FindChild("Cooldown") as RectTransform;
			cdRect.offsetMin = new Vector2(0f, 59f);
			noMana.enabled = false;
			
			cdImg = cdRect.GetComponent<Image>();
			cdImg.enabled = false;
		}
		
		// Update is called once per frame
		void Update ()
		{
			if(!skill) return;
			// Raises the overlay's bottom offset as the cooldown runs out; a remaining value of
			// 0.25 gives 45.
			cdRect.offsetMin = new Vector2(0f, (int)(60f * (1f-skill.GetRemainingCd(true))));
			cdImg.enabled = skill.onCooldown;
			noMana.enabled = !skill.enoughMana;
		}
		
		public void SetSkill(Skill sk)
		{
			if(sk)
			{
				skill = sk;
				img.color = EGUI.ChangeColorAlpha(img.color, 1f);
				img.sprite = TextureUtility.SpriteFromTexture(skill.skillIcon);
				toolTip.tooltip = skill.GetDescription();
			}
			else
			{
				skill = null;
				img.color = EGUI.ChangeColorAlpha(img.color, 0f);
				cdImg.enabled = false;
				toolTip.tooltip = string.Empty;
			}
		}
	}
}

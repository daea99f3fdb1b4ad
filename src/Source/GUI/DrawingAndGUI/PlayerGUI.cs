/*
 * Drives the uGUI player HUD from a Player: sliders and texts for health, absorb, mana and
 * experience, plus the skill slots, potion count, money and essence. Initialize has to run before
 * Update does any useful work; it keeps the canvas across scene loads, binds the first six skills
 * to SkillRect children and hides the canvas. Update then shows the canvas only in a battle scene
 * with no dialog open and refreshes every value each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using NsGear;


namespace NsGUI
{
	public class PlayerGUI : MonoBehaviour
	{
		public SkillRect[] skillRects;
		public Slider restorableHealth;
		public Slider health;
		public Slider absorb;
		public Text healthText;
		public Slider mana;
		public Text manaText;
		public Slider experience;
		public Text experienceText;
		public Text potionText;
		public Text moneyText;
		public Text essenceText;
		
		private Player player;
		private Canvas canvas;
		void Awake()
		{
			canvas = GetComponent<Canvas>();
		}
		
		public void Initialize(Player pl)
		{
			canvas = GetComponent<Canvas>();
			// SkillRects are taken in hierarchy order, so child order decides which slot shows
			// which skill index.
			skillRects = GetComponentsInChildren<SkillRect>();
			DontDestroyOnLoad(this);
			player = pl;
			for (int i = 0; i < 6; i++)
			{
				if(player.skillManager.skillList[i])
				{
					// An exception from one slot is logged, and the remaining slots are still set.
					try {
						skillRects[i].SetSkill(player.skillManager.skillList[i]);
					} catch {Debug.Log("Something wrong with settings skillz");}
				}
				else
				{
					skillRects[i].SetSkill(null);
				}
			}
			Show(false);
		}
		void Show(bool yes)
		{
			if(canvas)
			{
				canvas.enabled = yes;
			}
		}
		// Update is called once per frame
		void Update ()
		{
			Show(player && GameC.isBattleScene && !DialogC.inst.dialogOn);
			
			if(!player) return;
			UpdateSlider(health, player.health.AmountPercentage);
			UpdateSlider(mana, player.mana.AmountPercentage);
			UpdateSlider(restorableHealth, player.health.currentMax / player.health.max);
			// Absorb is scaled up threefold against max health; 50 absorb with 300 max health
			// gives 0.5.
			UpdateSlider(absorb, (player.buffManager.absorbAmount * 3)/ player.health.max);
			experience.value = player.experiencePercentage;
			// Produces, for example, 120+50 while absorbing, or just 120 when absorb is 0.
			string absorbString = string.Format("{0}{1}", (int)player.health.amount, player.buffManager.absorbAmount > 0 ? "+" + ((int)player.buffManager.absorbAmount).ToString() : string.Empty);
			healthText.text = string.Format("{0}/{1}", absorbString, (int)player.health.max);
			manaText.text = string.Format("{0}/{1}", (int)player.mana.amount, (int)player.mana.max);
			experienceText.text = string.Format("Level {0}\nExperience {1}/{2}", player.playerLevel, (int)player.loot.experience, (int)player.experienceRequiredForLevelUp);
			SetPotionAmount();
			moneyText.text = player.loot.money.ToString();
			essenceText.text = player.loot.essence.ToString();
		}

		void UpdateSlider(Slider slider, float value)
		{
			slider.value = value;
		}

		void SetPotionAmount()
		{
			int amount = 0;
			var query = player.gearManager.inventoryItems
				.Select(i => new {I = i, C = i as ConsumableItem})
				.Where(a => a.C && a.C.isHealthPotion).Select(a => a.C);
			
			if(query.Count() > 0)
			{
				// Only the first health potion stack found counts; without one, the text shows 0.
				amount = query.First().stacks;
			}
			potionText.text = amount.ToString();
		}
	}
}

using System.Collections.Generic;
using System.Linq;
using NsGear;
using NsMap;
using UnityEngine;
using Xunit;

// C3 and C6: F opens the nearest object (its prompt drawn); the start room's chest pays its loot and gives its item.
public class C03_InteractTests
{
	[Fact]
	public void FOpensTheNearestChestWhosePromptIsDrawnAndPaysItsLoot()
	{
		Play.IntoFirstLevel();
		World.Ready();
		Player p = Player.inst;
		LootChest chest = World.All<LootChest>().Single(c => c.name == "Old Chest");
		var seen = new List<IInteractable>();
		Delegates.InteractEvent listen = i => seen.Add(i);
		// interactEvent is static, so the listener is removed in finally.
		Player.interactEvent += listen;
		try
		{
			// Out of reach (4 units): no prompt, F does nothing.
			p.pos = chest.pos + new Vector3(-4, 0, 0);
			EngineHost.Frames(2);
			Assert.DoesNotContain(EngineHost.ScreenTexts(), t => t.Contains("Press F: "));
			World.PressF();
			Assert.Empty(seen);

			// The prompt appears at 2 units and was absent at 4.
			Assert.Equal("Press F: Open Chest", World.StandBy(chest.pos));
			float money = p.loot.money, essence = p.loot.essence;
			World.PressF();
			Assert.Equal(new IInteractable[] { chest }, seen);
			Assert.Equal(money + 20, p.loot.money);
			Assert.Equal(essence + 20, p.loot.essence);
			// A chest opens only once.
			Assert.False(chest.CanBeInteractedWith);
			Weapon blade = World.All<Weapon>().Single(w => w.itemID == Host.Content.runedBlade.itemID);
			Assert.Equal(Item.enGearStatus.ground, blade.gearStatus);
			Assert.Equal(chest.pos, blade.pos);
			// The opened chest is destroyed a few frames later.
			EngineHost.Frames(5);
			Assert.False(chest);

			// The nearest object now is the blade on the ground.
			Assert.Contains("Press F: Pick Up", World.StandBy(blade.pos));
		}
		finally { Player.interactEvent -= listen; }
	}
}

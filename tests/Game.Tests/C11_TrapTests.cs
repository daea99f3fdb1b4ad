using System.Collections.Generic;
using System.Linq;
using NsMap;
using UnityEngine;
using Xunit;

// C11: the start room's spike trap hurts at its rate; the trap hall's blades hurt only while their row is on.
public class C11_TrapTests
{
	[Fact]
	public void TrapsHurtAtTheirRateAndSwitchingBladesOnlyWhileOn()
	{
		Play.IntoFirstLevel();
		World.Ready();
		Player p = Player.inst;
		var hits = new List<(float time, float damage, enAttackType type)>();
		// Each hit is logged with its time and type, so a failed count prints when they came.
		p.OnDamageTaken += h => hits.Add((GameTime.time, h.damage, h.attackType));

		BasicTrap spikes = World.All<BasicTrap>().Single();
		p.pos = spikes.transform.position;
		EngineHost.Frames(65);                         // about 2.2 s: a hit at once, then one each second
		Assert.True(3 == hits.Count(h => h.type == enAttackType.reaction), string.Join(" ", hits));
		// 3 units off on z, clear of the spikes: no hit may land in the next 40 frames, about 1.3
		// s, longer than the 1 s rate.
		p.pos = spikes.transform.position + new Vector3(0, 0, 3);
		hits.Clear();
		EngineHost.Frames(40);
		Assert.Empty(hits);

		World.Enter(World.All<Room>().Single(r => r.name.StartsWith("Trap Hall")));
		SwitchingTrap blade = World.All<Transform>().Single(t => t.name == "Row 1").GetComponentsInChildren<SwitchingTrap>()[0];
		ParticleSystem blades = blade.GetComponent<ParticleSystem>();   // its particles show when the row is on
		p.pos = blade.transform.position;
		hits.Clear();
		int onFrames = 0, offFrames = 0;
		for (int f = 0; f < 165; f++)                   // 5.5 s: rows 1 and 2 take turns, on 2 s, off 1 s
		{
			int before = hits.Count;
			EngineHost.Step();
			// The emission flag tells the row's state each frame; an off frame must add no hit.
			if (blades.enableEmission) onFrames++;
			else { offFrames++; Assert.Equal(before, hits.Count); }
		}
		// Loose lower bounds, so frame timing cannot fail the run.
		Assert.True(onFrames >= 30 && offFrames >= 60, onFrames + "/" + offFrames);
		Assert.True(hits.Count(h => h.type == enAttackType.trap) >= 3, string.Join(" ", hits));
	}
}

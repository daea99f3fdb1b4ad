using System;
using UnityEngine;

/// <summary>What a self buff puts on its caster: modifiers, duration, particles and where they show.</summary>
[Serializable]
public struct BuffVars
{
	public float buffDuration;
	public GameObject buffParticles;
	public BuffModifiers modifiers;
	public enAttach[] buffAttachs;

	/// <summary>The attach points for the particles; originIfNone gives the origin when none are set.</summary>
	public enAttach[] GetAttachs(bool originIfNone)
	{
		if (originIfNone && (buffAttachs == null || buffAttachs.Length == 0))
			return new enAttach[] { enAttach.origin };
		return buffAttachs;
	}
}

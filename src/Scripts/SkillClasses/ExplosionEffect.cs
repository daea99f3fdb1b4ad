/*
 * One-shot explosion. ActivateEffect stores the owner and power and starts a coroutine. The
 * coroutine plays particles above the owner, deals power as melee damage to every non-friendly
 * DamageableObject within 2 units, and then destroys its own GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NsSkill;
using UnityEngine;


namespace NsSkill
{
  public class ExplosionEffect : MonoBehaviour
  {
    public GameObject particleEffect;
    Entity owner;
    DamageableObject targ;
    float power;

    /// <summary>
    /// Must be called on an active object, since it starts a coroutine. Power becomes the damage
    /// dealt to each target.
    /// </summary>
    public void ActivateEffect(Entity effectOwner, float Power, DamageableObject Target = null)
    {
      owner = effectOwner;
      power = Power;
      StartCoroutine(EffectCoroutine());
    }

    protected virtual IEnumerator EffectCoroutine()
    {
      var expVec = owner.pos + Vector3.up;
      Effect.Create(particleEffect, expVec, Quaternion.identity, true);

      var colliders = Physics.OverlapSphere(owner.pos, 2f);
      // Distinct stops a target with several colliders from taking damage more than once.
      var targets = colliders.Select(col => new { col, cob = col.gameObject })
        .Select(a => new { a, ent = a.cob.GetComponent<DamageableObject>() })
        .Where(a => a.ent && !owner.TargetIsFriendly(a.ent))
        .Select(a => a.ent).Distinct();
      foreach(var target in targets)
        owner.DoDamage(target, power, enAttackType.melee);

      // The effect object is destroyed after a single pass, so each ActivateEffect call explodes
      // once.
      Destroy(gameObject);
      yield return null;
    }
  }
}

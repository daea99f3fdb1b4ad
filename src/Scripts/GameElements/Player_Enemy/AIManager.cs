/*
 * Per-enemy decision logic, driven once per frame through DoWhatsBest from Enemy.Actions. Setup
 * caches the owner's skills and derives a preferred fighting distance from the shortest
 * non-movement skill range, and it reruns whenever the owner raises SkillsChangedEvent. When
 * aggroed, the enemy casts its highest-priority skill if it can, and otherwise closes in, backs
 * off or stands. When not aggroed, it aggroes on a target in range, walks back to its start
 * position, or idles.
 */
using UnityEngine;
using System.Linq;

public class AIManager : MonoBehaviour
{
	[SerializeField] float optimalDistance;
	public bool attemptToFleeIfTooClose;
	
	public Enemy owner;
	
	[SerializeField] NsSkill.Skill[] skillList;
	
	void Awake()
	{
		owner = GetComponent<Enemy>();
		owner.SkillsChangedEvent += Setup; 
	}
	
	void Start()
	{
		Setup();
	}
	
	public void Setup()
	{
		if (owner.skillManager.skillList != null){
			skillList = owner.skillManager.skillList.ToArray();
		}
		else {
			Debug.LogWarning("skill list for " + owner.entityName + " was null!");
			skillList = new NsSkill.Skill[0];
		}
		
		// Starts high so any skill lowers it, and 90% of the shortest range keeps the enemy just
		// inside reach: skills with ranges 10 and 5 give 4.5. With no qualifying skill it stays
		// 9999, so HostileActions never walks toward the target.
		optimalDistance = 9999;
		foreach(NsSkill.Skill s in skillList.Where(s => s is NsSkill.MovementSkill == false))
		{
			if (s && s.range * 0.9f <= optimalDistance) optimalDistance = s.range * 0.9f;
		}
	}
	
	public void DoWhatsBest()
	{
		AggroTools.CheckAggro(owner);
		
		if (owner.enemyVars.aggro){
			HostileActions();
		}
		else if (!GameC.inst.defeated && owner.target && RangeUtils.GetDist(owner.go, owner.target.go, true) < owner.enemyVars.currentAggroRange){
			AggroTools.GetAggro(owner, owner.target);
		}
		else if (RangeUtils.GetDist(transform.position, owner.startPosition, true) > 2){ //move to start position
			MovementFuncs.BasicMovement( owner, owner.startPosition - owner.pos);
			owner.Animate(enAnimID.run);
		}
		else{
			owner.Animate(enAnimID.idle);
		}
	}
	
	void HostileActions()
	{	
		if (!owner.skillManager.CastingSkill()){
			owner.SetMoveDirection(owner.vectorToTarget);
			
			bool usedSkill = UseBestSkill(owner.target);
			
			if (usedSkill){
				AggroTools.GetAggro(owner, owner.target);
			}
			else{
				float dist = RangeUtils.GetDist(owner.go, owner.target.go, true);
			
				if (owner.moveSpeed > 0 && dist > optimalDistance){
					MovementFuncs.BasicMovement( owner, owner.vectorToTarget);
				}
				else if (owner.moveSpeed > 0 && attemptToFleeIfTooClose && dist < optimalDistance*0.8f){
					MovementFuncs.BasicMovement( owner, -1 * owner.vectorToTarget);
				}
				else{
					owner.Animate(enAnimID.stand);
				}
			}
		}

		else if (owner.skillManager.CastingSkill() && owner.skillManager.skillBeingCast.castWhileMoving){
			owner.SetMoveDirection(owner.vectorToTarget);
			
			float dist = RangeUtils.GetDist(owner.go, owner.target.go, true);
			
			if (owner.moveSpeed > 0 && dist > optimalDistance){
				MovementFuncs.Move( owner, 
					owner.vectorToTarget, 
					owner.moveSpeed * owner.enemyVars.castMoveSpeedMultiplier);
			}
		}
	}
	
	bool UseBestSkill(Entity target)
	{
		if (skillList != null)
		{
			// Null entries are skipped, and passive skills get priority -1 so any active skill
			// with priority 0 or more sorts ahead of them.
			var readySkills = skillList.Where(s => s).Select(s => new { s, p = s.passiveVars.isPassive? -1 : s.GetPriority()})
				.OrderByDescending(a => a.p).Select(a => a.s);
			NsSkill.Skill sk = readySkills.Count() > 0? readySkills.First() : null;
			
			Entity tg;
			Vector3 dir;
			
			// Casts only when the chosen skill's priority, recomputed together with its target and
			// direction, is positive.
			if (sk && sk.GetPriority(out tg, out dir) > 0)
			{
				bool success = sk.AttemptCast(tg, dir);
				return success;
			}
		}
		return false;
	}
}

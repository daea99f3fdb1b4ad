/*
 * Static helpers for an enemy's aggro flag and timestamp. CheckAggro refreshes aggro while the
 * target is in range and drops it after loseAggroDelay spent out of range; GetAggro sets aggro and
 * can spread it to nearby enemies.
 */
using UnityEngine;
using System.Linq;

public static class AggroTools
{
	public static void CheckAggro(Enemy en)
	{
		if (!en.target || !en.target.GetComponent<Entity>().alive){
			LoseAggro(en);
		}
		
		else if (RangeUtils.WithinRange(en, en.target.pos, en.enemyVars.currentAggroRange)){
			GetAggro(en, en.target, false);
		}
		else if (en.enemyVars.aggro){
			if (GameTime.time - en.enemyVars.aggroTime > en.enemyVars.loseAggroDelay){
				Debug.Log("Lost aggro!");
				en.enemyVars.aggro = false;
			}
		}
	}
	
	public static void GetAggro(Enemy ent, Entity target, bool broadcastAggro = true)
	{
		if (ent.alive == false)	return;
		
		if (ent.enemyVars.aggro == false){
			ent.PlaySound(EntitySoundSet.enSo.aggro);
		}
		
		ent.enemyVars.aggro = true;
		ent.enemyVars.aggroTime = GameTime.time;
		
		if (target){
			ent.target = target;
			ent.SetTag("Enemy");
		}
		
		if (broadcastAggro){
			// Recipients are called with broadcasting off, so aggro spreads only one hop; the
			// search can include ent itself.
			var nearbyEnemies = GameObject.FindObjectsOfType<Enemy>().Where(e => RangeUtils.GetDist(ent.pos, e.pos, true) < ent.enemyVars.broadcastAggroRange);
			foreach (var enemy in nearbyEnemies) GetAggro(enemy, target, false);
		}
	}
	
	public static void LoseAggro(Enemy en)
	{
		en.enemyVars.aggro = false;
	}
}

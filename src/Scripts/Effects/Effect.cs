/*
 * Spawns an effect prefab at a position with a rotation, or at a transform, through EInstantiation
 * with the label "Effects". By default it then passes the new object to
 * ParticleManager.DestroyParticleObj. Each overload returns null when the prefab is missing, so
 * callers can pass an effect field that was never set.
 */
using UnityEngine;

public static class Effect {
	
	/// <summary>
	/// Only the y angle is used, so the effect turns about the vertical axis and stays upright.
	/// </summary>
	public static GameObject Create(GameObject ef, Vector3 pos, float yAngle = 0  , bool autoDestroy = true) {
		
		if(!ef)
			return null;
		
		GameObject efObj = 
			(GameObject)EInstantiation.Instantiate(ef, 
			                                       pos, 
			                                       Quaternion.Euler(new Vector3(0, yAngle, 0)),
			                                       "Effects",
			                                       false);
		
		
				
		if(autoDestroy)
			DestroyEffect(efObj);
			
		
		return efObj;
	}
	
	public static GameObject Create(GameObject ef, Vector3 pos, Quaternion angle, bool autoDestroy = true) {
		
		if(!ef)
			return null;
		
		GameObject efObj = 
			(GameObject)EInstantiation.Instantiate(ef, 
			                                       pos, 
			                                       angle,
			                                       "Effects",
			                                       false);
		
		
				
		
		if(autoDestroy) {
			DestroyEffect(efObj);
		}
		
		return efObj;
	}
	
	/// <summary>
	/// tra must not be null. Its position and rotation are copied at spawn time, and with attach
	/// the effect is also parented to it so it follows afterward.
	/// </summary>
	public static GameObject Create(GameObject ef, Transform tra, bool attach = false, bool autoDestroy = true) {
		
		if(!ef)
			return null;
		
		
		GameObject efObj = 
			(GameObject)EInstantiation.Instantiate(ef, 
			                   tra.position, 
			                   tra.rotation, 
			                   "Effects",
			                   false);
		
		if(attach) {
			efObj.transform.parent = tra;
		}
		
		if(autoDestroy) {
			DestroyEffect(efObj);
		}
		
		return efObj;
	}

	private static void DestroyEffect(GameObject efObj) {
		ParticleManager.DestroyParticleObj(efObj);
	}
}

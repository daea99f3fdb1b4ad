/*
 * Tests upper-body attack blending: R starts Run, and A plays Attack_1 on layer 1 limited to the
 * Spine0 subtree, fading its weight in and out so it can overlay Run.
 */
using UnityEngine;
using System.Collections;

public class MultiAnimationTest : MonoBehaviour {
	
	bool attacking;
	private Transform upperBody;
	// Use this for initialization
	void Start () {
		upperBody = transform.Find("Armature/Pelvis/Spine0");
	}
	
	// Update is called once per frame
	void Update () {
		if (!GetComponent<Animation>().IsPlaying("Run") && Input.GetKey(KeyCode.R))
		{
			GetComponent<Animation>().Play("Run");
		}
		if (!attacking && (Input.GetKeyDown(KeyCode.A)))
		{
			StartCoroutine(AttackCoroutine());
		}
		
	}
	IEnumerator AttackCoroutine()
	{
		// The flag blocks a second attack coroutine until this one ends.
		attacking = true;
		AnimationState attackState = GetComponent<Animation>()["Attack_1"];
		attackState.AddMixingTransform(upperBody);
		attackState.layer = 1;
		attackState.weight = 0;
		GetComponent<Animation>().Play("Attack_1");
		while (GetComponent<Animation>().IsPlaying("Attack_1"))
		{
			// At 4 per second the weight goes from 0 to 1 in 0.25 s, inside the first 0.3 s of the
			// clip.
			if (attackState.weight < 1	&& attackState.time < 0.3f)
			{
				attackState.weight += Time.deltaTime * 4;
			}
			// At 5 per second it falls from 1 to 0 in 0.2 s, inside the last 0.3 s.
			if (attackState.weight > 0 && attackState.time > attackState.length - 0.3f)
			{
				attackState.weight -= Time.deltaTime * 5;
			}
			yield return null;
		}
		GetComponent<Animation>()["Attack_1"].RemoveMixingTransform(upperBody);
		attacking = false;
	}
}

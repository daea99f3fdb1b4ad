/*
 * Hides a linked object until this wall breaks, then replaces the wall with flying fragments.
 */
using UnityEngine;

public class DestroyableWall : DamageableObject {
	[SerializeField]
	private GameObject deathEffect;
	public GameObject fragmentObj;
	public float force;
	public GameObject hiddenBehind;
	protected override void Awake () {
		base.Awake();
		tag = "Destroyable";
		if (hiddenBehind)
			hiddenBehind.SetActive(false);
	}
	protected override void Die()
	{
		// base.Die is not called, so no Rigidbody is touched and deathTime stays unset.
		alive = false;
		tag = "Dead";
		// Unity destroys the object at the end of the frame, so transform and the Front child can
		// still be read in the loop below.
		Destroy(gameObject);
		GameObject spawned = Instantiate(fragmentObj);
        spawned.transform.position = transform.position;
        spawned.transform.rotation = transform.rotation;
		if (hiddenBehind)
			hiddenBehind.SetActive(true);
		foreach(MeshFilter sheet in spawned.GetComponentsInChildren<MeshFilter>())
		{
			sheet.GetComponent<Renderer>().material = transform.FindChild("Front").GetComponent<Renderer>().material;
			// Each fragment lives 1 to 3 s and is pushed backward with 0.3 to 1.3 times force.
			Destroy(sheet.gameObject, 1f + Random.value * 2f);
			sheet.gameObject.AddComponentIfMissing<Rigidbody>();
			sheet.GetComponent<Rigidbody>().AddForce(transform.forward * -force * (0.3f + Random.value));
			sheet.GetComponent<Rigidbody>().AddTorque(Random.insideUnitSphere * force * (0.3f + Random.value));
		}
	}
	public override void PlaySound (EntitySoundSet.enSo enSound)
	{}
}

/*
 * Replaces this placeholder with a random non-null prefab from variations, copying position,
 * rotation, parent and scale, then multiplying the scale by scaleVariation's value. It destroys
 * itself unless keepThisObjToo is set.
 */
using UnityEngine;
using System.Linq;

public class PropWithVariations : MonoBehaviour
{
	public GameObject[] variations;
	public FloatWithRange scaleVariation;

	public bool keepThisObjToo;

	public PropWithVariations ()
	{
		scaleVariation.baseValue 			= 1;
		scaleVariation.variance 			= 0.2f;
	}

	void Start ()
	{
		GameObject[] items 				= variations.Where (g => g != null).ToArray ();

		// With no usable variations, nothing spawns and this object stays.
		if (items.Length < 1)
			return;

		var i = ERandom.RandInt (items.Length);
		GameObject variation 			= Instantiate (
									items[i],
									transform.position,
									transform.rotation);

		if (transform.parent)
			variation.transform.parent 	= transform.parent;
		variation.transform.localScale 	= transform.localScale;
		variation.transform.localScale 	*= scaleVariation.getValue;

		if (!keepThisObjToo)
			Destroy (gameObject);
	}
}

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

		if (items.Length < 1)
			return;

		var i = ERandom.RandInt (items.Length);
		GameObject var 					= Instantiate (
									items[i],
									transform.position,
									transform.rotation);

		if (transform.parent)
			var.transform.parent 		= transform.parent;
		var.transform.localScale 		= transform.localScale;
		var.transform.localScale 		*= scaleVariation.getValue;

		if (!keepThisObjToo)
			Destroy (gameObject);
	}
}

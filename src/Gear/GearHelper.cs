/*
 * Extra gear part that can ride on its own attach point of the wearer. It records its local pose
 * on Awake, hides itself or moves to the equipper on equip, hides on unequip, and returns under
 * the dropped gear at the recorded pose.
 */
using UnityEngine;

namespace NsGear {
public class GearHelper : MonoBehaviour {

	Vector3 startLocation;
	Quaternion startRotation;
	
	public enAttach attachPoint;
	public bool hideOnEquip;
	
	[HideInInspector] public Gear owningGear;
	
	void Awake () {
		startLocation = transform.localPosition;
		startRotation = transform.localRotation;
	}
	
	public void OnUnEquip () {
		//Set all of this inactive, and reactivate it all when picked back up.
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
			r.enabled = false;
		}
	}
	
	public void OnEquip (Entity equipper) {
		// With hideOnEquip set, the part is hidden and stays where it is.
		if (hideOnEquip) {
			//Disable drawing
			foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
				r.enabled = false;
			}
			
			return;
		}
		
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
			r.enabled = true;
		}
		transform.parent = equipper.GetAttach(attachPoint);
			
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
	}
	
	public void OnDrop (Gear g) {
		transform.parent = g.transform;
		
		transform.localPosition = startLocation;
		transform.localRotation = startRotation;
	}
}
}

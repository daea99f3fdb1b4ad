/*
 * Cycles through the trap sets in order, one set at a time. A set's SwitchingTrap children are
 * switched on for onTime, then off for offTime. Only after the off phase does the index move on,
 * wrapping back to the first set.
 */
using UnityEngine;

namespace NsMap {
	public class SwitchingTrapSystem : MonoBehaviour {

		[System.Serializable]
		public struct SwitchTrapSet {
			public float onTime;
			public float offTime;
			public Transform trapParent;
		}

		[SerializeField]
		private SwitchTrapSet[] trapSets;

		public int currentSetIndex;

		private Timer switchTimer;
		private bool on;
		
		void Awake() {
			switchTimer = new Timer();
			on = false;
		}
		
		void Update() {
			
			if(switchTimer.Check) {
				
				// trapSets must hold at least one set, since it is indexed every time the timer
				// fires.
				SwitchTrapSet currentSet = trapSets[currentSetIndex];
				
				if(on)
				{
					
					foreach(SwitchingTrap t in currentSet.trapParent.GetComponentsInChildren<SwitchingTrap>()) {
						t.Activate(false);
					}
					
					switchTimer.Start(currentSet.offTime);
					currentSetIndex++;
					// Wrapping makes the sequence repeat endlessly; for example, with three sets
					// the order is 0, 1, 2, 0.
					if(currentSetIndex >= trapSets.Length) {
						currentSetIndex = 0;
					}
					
					on = false;
				}
				
				else {
					
					foreach(SwitchingTrap t in currentSet.trapParent.GetComponentsInChildren<SwitchingTrap>()) {
						t.Activate(true);
					}
					
					switchTimer.Start(currentSet.onTime);
					on = true;
				}
			}
		}
	}
}

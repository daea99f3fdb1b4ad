/*
 * When used outside combat, this interactable marker opens a scene-change dialog built from
 * sceneName and nextLevelFromGamec. In the editor it is drawn as a tall reddish bar.
 */
using UnityEngine;

namespace NsMap {
	public class SceneTransitioner : InteractableObject {
		
		/// <summary>
		/// Searches the scene on every access and returns null if no transitioner exists.
		/// </summary>
		public static SceneTransitioner inst {
			get {
				return FindObjectOfType<SceneTransitioner>();
			}
		}

		public string sceneName;
		public bool nextLevelFromGamec;
		
		void OnDrawGizmos() {
			Gizmos.color = new Color(0.8f, 0.3f, 0.2f, 0.7f);
			Gizmos.DrawCube(transform.position + Vector3.up * 5, new Vector3(0.5f, 10, 0.5f));
		}

		public override void Interact (Entity interactor) {
			DialogC.inst.StartDialog(new Dx_SceneChange(sceneName, nextLevelFromGamec));
		}
		
		public override bool CanBeInteractedWith {
			get {
				return !GameC.inCombat;
			}
		}
		
		public override string interactText {
			get {
				return pressInteractHotkeyText + "Gaze down the descending path";
			}
		}
	}
}

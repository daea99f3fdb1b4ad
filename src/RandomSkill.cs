/*
 * Rolls against chanceToNotHave and returns early if it wins. Otherwise it shuffles this object's
 * Skill components, gives the first to the owner's skill manager and destroys the rest.
 */
using UnityEngine;
using System.Linq;

namespace NsSkill{
	public class RandomSkill : MonoBehaviour {
		public float chanceToNotHave;

		public RandomSkill () {}

		public void Init(Entity owner){
			if (chanceToNotHave>Random.value){
				return;
			}
			Skill[] possibilities=GetComponents<Skill>().Where(s=>s).OrderBy(s=>Random.value).ToArray();
			if (possibilities.Length>0){
				owner.skillManager.AddSkill(possibilities[0]);
				for (int i=1; i<possibilities.Length; i++){
					Destroy(possibilities[i]);
				}
			}
		}
	}
}

/*
 * Holds a pool of buyable buffs and returns a shuffled subset of up to the requested size, taking
 * each array entry at most once.
 */
using UnityEngine;
using System.Linq;

namespace NsGear
{
	public class BuffSetPrefab : MonoBehaviour
	{ 
		public BuyableBuffPrefab[] buffs;
		
		public BuyableBuffPrefab[] PickRandomItems(int amount)
		{
			var randomList = buffs.Select(i => new{ i, r = Random.value }).OrderByDescending(a => a.r).Select(a => a.i);
			return randomList.Take(Mathf.Min(amount, randomList.Count())).ToArray();
		}
	
	}
}

using UnityEngine;
using System.Collections.Generic;

public class AbilityList : MonoBehaviour {

	public List<Ability> abilities = new List<Ability>();

	/* count different abilities at random, or all of them when the list holds fewer */
	public List<Ability> GetRandomAbilities (int count) {
		List<Ability> pool = new List<Ability>(abilities);
		List<Ability> picked = new List<Ability>();
		while (picked.Count < count && pool.Count > 0) {
			int i = Random.Range(0, pool.Count);
			picked.Add(pool[i]);
			pool.RemoveAt(i);
		}
		return picked;
	}
}

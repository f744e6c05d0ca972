/*
 * When the server starts, spawns three goblins over the network, then runs a loop that every 7
 * seconds may add up to two more while fewer than 15 goblins exist. Update recounts the goblins,
 * dark knights and bosses by tag every frame, and Do reads GoblinCount from that count.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MobSpawn : MonoBehaviour
{
	public GameObject GoblinPrefab;

	public GameObject SecondMobPrefab;

	public GameObject DarkKnightPrefab;

	public GameObject boss1;

	public int GoblinCount;

	public int DarkKnightCount;

	public int BossCount;

	public virtual IEnumerator OnServerInitialized()
	{
		// Random.Range with int arguments excludes its upper bound, so x falls in 101..193 and y
		// in -47..-9.
		Network.Instantiate(GoblinPrefab, new Vector3(UnityEngine.Random.Range(101, 194), UnityEngine.Random.Range(-47, -8), 0), this.transform.rotation, 0);
		Network.Instantiate(GoblinPrefab, new Vector3(UnityEngine.Random.Range(101, 194), UnityEngine.Random.Range(-47, -8), 0), this.transform.rotation, 0);
		Network.Instantiate(GoblinPrefab, new Vector3(UnityEngine.Random.Range(101, 194), UnityEngine.Random.Range(-47, -8), 0), this.transform.rotation, 0);
		yield return StartCoroutine("Do");
	}

	[RPC]
	public virtual void Update()
	{
		GoblinCount = GameObject.FindGameObjectsWithTag("Goblin").Length;
		DarkKnightCount = GameObject.FindGameObjectsWithTag("Darkknight").Length;
		BossCount = GameObject.FindGameObjectsWithTag("Boss_1").Length;
	}

	[RPC]
	public virtual IEnumerator Do()
	{
		yield return new WaitForSeconds(7);
		if (GoblinCount < 15)
		{
			// Range(0, 100) yields 0..99, so each roll succeeds 68 times in 100, and the two rolls
			// are independent.
			if (UnityEngine.Random.Range(0, 100) < 68)
			{
				Network.Instantiate(GoblinPrefab, new Vector3(UnityEngine.Random.Range(101, 194), UnityEngine.Random.Range(-47, -8), 0), this.transform.rotation, 0);
			}
			if (UnityEngine.Random.Range(0, 100) < 68)
			{
				Network.Instantiate(GoblinPrefab, new Vector3(UnityEngine.Random.Range(157, 196), UnityEngine.Random.Range(-55, -142), 0), this.transform.rotation, 0);
			}
		}
		// Starts a fresh run of Do, which waits another 7 seconds, so the waves go on until the
		// coroutines are stopped.
		StartCoroutine("Do");
	}

	public virtual void OnDisconnectedFromServer()
	{
		// Hosting again starts new waves.
		StopAllCoroutines();
	}
}

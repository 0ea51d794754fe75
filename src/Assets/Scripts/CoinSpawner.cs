/*
 * When its own coin is picked up within a combo, spawns CoinsToSpawn coins in a trail below it.
 * Each coin is registered with the canvas optimizer and numbered from 0, so the Coin combo check
 * links them.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (Coin))]
public class CoinSpawner : MonoBehaviour {

	public GameObject CoinPrefab;
	public float Beat;
	public int CoinsToSpawn;
	public RuntimeAnimatorController CoinAnimController;
	public CanvasOptimizer Optimizer;

	public int PathPosition;

	// Use this for initialization
	void Start () {
		GetComponent<Coin> ().OnCoinPickup += SpawnCoins;
	}

	void OnDestroy ()
	{
		GetComponent<Coin>().OnCoinPickup -= SpawnCoins;
	}

	void SpawnCoins (){
		float heightToSpawn = Beat * 20;
		List<int> positions = new List<int> ();
		positions.Add (PathPosition);

		for (int i = 0; i < CoinsToSpawn;) {
			// Random walk: each step moves -1, 0 or +1 lanes, clamped to lanes -1 to 2, giving x
			// of -10, 0, 10 or 20.
			positions.Add (Mathf.Clamp (positions[positions.Count -1] + Random.Range (-1, 2), -1, 2));

			Vector3 v = Vector3.zero;
			v.x = positions[positions.Count - 1] * 10;
			v.y = transform.position.y - heightToSpawn;

			GameObject obj = Instantiate (CoinPrefab, v, Quaternion.identity);
			obj.GetComponent<Coin> ().CoinIndex = i++;
			obj.GetComponent<Animator> ().runtimeAnimatorController = CoinAnimController;
			Optimizer.subjects.Add (obj);
			heightToSpawn += Beat * 10;
		}
	}
}

/*
 * Builds the scenery 0.2 s after start. It places a start cliff, then randomly chosen and scaled
 * decor spaced down through the level depth. It adds a stack of random background tiles and
 * activates the AdditionalObjects. Both cameras then take AmbientColor as their clear colour. The
 * depth comes from DecorHeight, derived from the LevelGenerator's LevelHeight, and everything is
 * parented under DecorHolder at z 200.
 */
using UnityEngine;
using System.Collections;

public class DecorGenerator : MonoBehaviour {

	public Color AmbientColor;
	public LevelGenerator LevelGeneratorRef;
	public GameObject EasterEgg;

	public GameObject[] Backgrounds;

	public float EasterEggChance;
	public GameObject[] Decors;
	public Transform DecorHolder;
	[SerializeField]
	private Camera _BackgroundCameraRef;

	public float BackgroundHeight;
	public float BackgroundOffset;

	public GameObject StartCliffPrefab;
	public Vector3 StartPointPosition;
	public GameObject[] AdditionalObjects;

	private float DecorHeight {
		get {
			if (LevelGeneratorRef != null)
			{
				// A LevelHeight of 100 lets decor run until j reaches 850 and places 850
				// background tiles.
				return LevelGeneratorRef.LevelHeight * 8.5f;
			}
			
			//This shouldn't happen, but if it does, "generate" to "infinity"
			return 1000;
		}
	}

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds (0.2f);

		if (LevelGeneratorRef == null)
		{
			LevelGeneratorRef = FindObjectOfType<LevelGenerator> ();
		}
		GenerateDecoration ();

		Camera.main.backgroundColor = AmbientColor;
		_BackgroundCameraRef.backgroundColor = AmbientColor;
	}

	void GenerateDecoration () {

		GameObject cliff = Instantiate (StartCliffPrefab);
		cliff.transform.SetParent (DecorHolder);
		cliff.transform.position = StartPointPosition;
		if (Decors.Length > 0)
		{
			// Steps are 4 to 11 apart, since integer Random.Range excludes its upper bound.
			for (int j = -25; j < DecorHeight; j += Random.Range (4, 12))
			{
				GameObject objOrigin = (j < -25 && Random.Range(0f, 1f) < EasterEggChance) ? EasterEgg : GetRandomDecor ();
				GameObject obj = Instantiate (objOrigin);
				// Lanes give x of -15, -5, 5 or 15; each unit of j lowers y by 8.91.
				obj.transform.position = new Vector3 (Random.Range (1, 5) * 10 - 25, j * -8.91f, 200);
				float scale = obj.transform.localScale.x * Random.Range (0.8f, 2.3f);
				obj.transform.localScale = Vector3.one * scale;
				obj.transform.SetParent (DecorHolder, true);
			}
		}
		
		if (Backgrounds.Length > 0)
		{
			for (int i = 0; i < DecorHeight; i++) {
				GameObject objOrigin = Backgrounds[Random.Range(0, Backgrounds.Length)];
				GameObject bg = Instantiate (objOrigin, 
				                                         new Vector3 (0, i * BackgroundHeight + BackgroundOffset, 200), Quaternion.identity);
				bg.transform.localScale = new Vector3 (12, 12, 1f);
				bg.transform.SetParent (DecorHolder, true);
			}
		}

		foreach (GameObject additionalObject in AdditionalObjects)
		{
			if (additionalObject != null)
			{
				additionalObject.SetActive (true);
			}
		}
	}

	GameObject GetRandomDecor () {
		return Decors [Random.Range (0, Decors.Length)];
	}
}

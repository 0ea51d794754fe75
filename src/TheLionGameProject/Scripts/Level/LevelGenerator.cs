/*
 * Builds a downward level at scene start: checkpoints following a generated X/O rhythm, a
 * wandering track of safe coin blocks, three stars above the start, obstacles kept off the track
 * where possible, and a landing platform below the end. The track loop fills currentPath before
 * the obstacle loop reads it, so that order must stay. Listeners of the static OnLevelGenerated
 * event are told 1.2 seconds after generation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelGenerator : MonoBehaviour
{
    /// <summary>
    /// Every loop runs while its counter is under LevelHeight * 10 and places objects at ten times
    /// the counter downward, so the defaults give rows every 35 units down to about -30000.
    /// </summary>
    public float Beat = 3.5f, LevelHeight = 300;
    public int MinRowStep = 1,MaxRowStep = 5;    
    public delegate void LevelGeneratedHandler(LevelGenerator source);

    public List<GameObject> BasicBlock;
    public GameObject LandingPlatform, SafePrefab, StarPrefab, StartCliffPrefab, CheckpointBellPrefab, CheckpointBeatPrefab;
    public Transform CoinHolder, CheckpointHolder, ObstacleHolder;
    public GameObject PostGameCanvasRef;
    public Image HeightIndicator;
    public Color HeightIndicatorColor;
    public CanvasOptimizer Optimizer;
    
    public static event LevelGeneratedHandler OnLevelGenerated;

    bool _CoinBonus;
    public string _Rythm = "XXOXXOXXO";

    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();

        // Only a stored COINS bonus turns on the second path; ResetBonus is then called, and
        // _CoinBonus carries the choice into GenerateRows.
        _CoinBonus = CustomPlayerPrefs.GetInt("RolledBonus", (int)Bonuswheel.Bonuses.NONE) == (int)Bonuswheel.Bonuses.COINS;
        if (_CoinBonus)
        {
            Bonuswheel.ResetBonus();
        }
        GenerateRows();
        FindObjectOfType<CameraController>().LevelGenerator = this;
    }
    void GenerateRows() {
        SetHeightIndicatorColor();
        //Generate rythms
        int rythmLength = Random.Range(8, 32);
        // Integer Random.Range excludes its max, so the length is 8 to 31 and the hits run from a
        // quarter to half of it, e.g. length 12 gives 3 to 6 hits.
        int rythmHits = Random.Range(rythmLength / 4, rythmLength / 2 + 1);
        _Rythm = EuclideanRhytm.Bjorklund(rythmLength, rythmHits, "X", "O");

        //Generate checkpoints
        float iter = Beat * 2;
        int rythmIndex = 0;
        while (iter < LevelHeight * 10)
        {
            // The pattern repeats by modulo; X spawns a bell checkpoint and any other character a
            // beat checkpoint, the first at y = -70 with the default Beat.
            if (_Rythm[rythmIndex++ % _Rythm.Length] == 'X')
            {
                GameObject obj = Instantiate(CheckpointBellPrefab, new Vector3(0, -iter * 10, 0), Quaternion.identity);
                obj.transform.SetParent(CheckpointHolder);
            }
            else
            {
                GameObject obj = Instantiate(CheckpointBeatPrefab, new Vector3(0, -iter * 10, 0), Quaternion.identity);
                obj.transform.SetParent(CheckpointHolder);
            }

            iter += Beat;
        }

        // Generate safe blocks for track
        iter = Beat;
        // The path list generated based on the state of the generator, -1,0,1 means left,middle,right
        List<int> currentPath = new List<int>(), percievedPath = new List<int>();
        // Entry 0 is a seed lane with no block; entry k is the lane for iter = k * Beat, and the
        // obstacle loop reads these entries.
        currentPath.Add(Random.Range(-1, 2));
        percievedPath.Add(Random.Range(-1, 2));
        int safeIndex = 0;

        while (iter < LevelHeight * 10)
        {
            // Steps at most one lane per row, clamped to -1..1.
            currentPath.Add(Mathf.Clamp(currentPath[currentPath.Count - 1] + Random.Range(-1, 2), -1, 1));
            Vector3 pos = Vector3.zero;
            pos.x = currentPath[currentPath.Count - 1] * 10;
            // One Beat below the row, so entry k lands at y = -10 * (k + 1) * Beat.
            pos.y = (iter * -10 - Beat * 10);
            GameObject obj = Instantiate(SafePrefab, pos, Quaternion.identity);
            obj.transform.SetParent(CoinHolder);
            obj.GetComponent<Coin>().CoinIndex = safeIndex++;
            Optimizer.subjects.Add(obj);

            if (_CoinBonus)
            {
                percievedPath.Add(Mathf.Clamp(percievedPath[percievedPath.Count - 1] + Random.Range(-1, 2), -1, 1));
                // The second walk adds a block only where it disagrees with the real path, so a
                // row holds at most two blocks, in different lanes; safeIndex numbers both.
                if (percievedPath[percievedPath.Count - 1] != currentPath[currentPath.Count - 1])
                {
                    Vector3 pos2 = Vector3.zero;
                    pos2.x = percievedPath[percievedPath.Count - 1] * 10;
                    pos2.y = (iter * -10 - Beat * 10);
                    GameObject obj2 = Instantiate(SafePrefab, pos2, Quaternion.identity);
                    obj2.transform.SetParent(CoinHolder);
                    obj2.GetComponent<Coin>().CoinIndex = safeIndex++;
                    Optimizer.subjects.Add(obj2);
                }
            }

            iter += Beat;
        }

        // Generate stars for swinging
        for (int i = 0; i < 3; i++)
        {
            // Stars use five lanes, -2..2, and sit above the start at y = 32, 132 and 232.
            int starPos = Random.Range(-2, 3);
            GameObject star = Instantiate(StarPrefab, new Vector3(starPos * 10, i * 100 + 32, 0), Quaternion.identity);
            star.GetComponent<CoinSpawner>().Optimizer = Optimizer;
            star.GetComponent<CoinSpawner>().PathPosition = starPos;
        }
        
        // Generate obstacles for track
		iter = Beat * 2.5f;
        int obstacleIndex = 0;
		while (iter < LevelHeight * 10)
		{
            int limiter = 0;
            // Obstacles use five lanes, one row every 4 Beats starting at 2.5 Beats. A lane that
            // matches the path entry at the floor or ceiling of iter / Beat is redrawn, e.g. iter
            // 8.75 with Beat 3.5 checks entries 2 and 3; after six redraws the last draw is kept
            // even if it lies on the path.
            int pos = Random.Range(-2, 3);
            while (currentPath[Mathf.FloorToInt(iter / Beat)] == pos || currentPath[Mathf.CeilToInt(iter / Beat)] == pos)
            {
                if (limiter > 5) break;
                pos = Random.Range(-2, 3);
                limiter++;
            }

            obstacleIndex++;
            // Spawn Obstacles
            if (BasicBlock.Count > 0)
            {
                // With an empty BasicBlock list the row stays empty, but iter still advances.
                GameObject prefab = BasicBlock[Random.Range(0, BasicBlock.Count)];

                GameObject basicBlock = Instantiate(prefab, new Vector3(pos * 10, iter * -10, 0), Quaternion.identity);
                basicBlock.transform.SetParent(ObstacleHolder);
            }

            iter += Beat * 4;
		}

        // Generate landing platform to land on
        GameObject platform = Instantiate(LandingPlatform, new Vector3(0, LevelHeight * -100.5f - 6, 50), Quaternion.identity);
        // y = LevelHeight * -100.5 - 6, which is -30156 for the default 300, just below the last
        // rows.
        platform.GetComponent<LandingDetector>().PostGameCanvasRef = PostGameCanvasRef;

        // trigger the LevelGenerated callback after a short delay
        StartCoroutine(DelayedGeneratedEvent());

        FindObjectOfType<FanFavouriteAchievement>().LevelGeneratorDone();
    }

    IEnumerator DelayedGeneratedEvent()
    {
        // With no subscribers an error is logged instead.
        yield return new WaitForSeconds(1.2f);

        if (OnLevelGenerated != null)
        {
            OnLevelGenerated(this);
        }
        else
        {
            Debug.LogError("OnLEvel generated == null");
        }
    }

    /// <summary>
    /// Sets the color of the level height indicator and triggers its animation
    /// </summary>
    public void SetHeightIndicatorColor()
    {
        HeightIndicator.color = HeightIndicatorColor;
        HeightIndicator.GetComponent<Animator>().CrossFade("HeightIndicatorSlideIn", 0.05f);
    }

    int Change(int posIndex) {
		if (posIndex == 1) { return Random.Range(0, 2); }
		if (posIndex == 5) { return Random.Range(-1, 0); }
		return Random.Range(-1, 1);
	}
}

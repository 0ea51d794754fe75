using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class HighScoreText : MonoBehaviour
{
    void OnEnable()
    {
        int HighScore = CustomPlayerPrefs.GetInt("HighScore", 0);
        ScoreTracker Tracker = FindObjectOfType<ScoreTracker>();

        GetComponent<LocalizedLabelGUI>().SetVariables(new LocalizationVariablePair("score", ScoreTracker.FormatScoreString(HighScore)));


        gameObject.SetActive(Tracker.CurrentScore < HighScore);
    }

    void Start()
    { }

    void Update()
    { }
}

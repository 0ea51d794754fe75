/*
 * Each frame activates the listed objects lying within 60 units above or below the main camera and
 * deactivates the rest. Entries must be added after Start, because Start replaces the list with an
 * empty one.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Canvas))]
public class CanvasOptimizer : MonoBehaviour
{
    public List<GameObject> subjects;
    // Use this for initialization
    private void Start()
    {
        subjects = new List<GameObject>();
    }
    // Update is called once per frame
    private void Update()
    {

        GameObject invalid = null;

        foreach (var sub in subjects)
        {
            if (sub != null)
            {
                if (sub.transform.position.y < Camera.main.transform.position.y + 60f)
                {
                    if (sub.transform.position.y > Camera.main.transform.position.y - 60f)
                    {
                        sub.SetActive(true);
                        continue;
                    }
                }
                sub.SetActive(false);
            }
            else
            {
                invalid = sub;
            }
        }
        // Unity's == treats destroyed objects as null, so ReferenceEquals tells a destroyed entry
        // apart from none found; at most one such entry is removed per frame.
        if (!ReferenceEquals(invalid, null))
        {
            subjects.Remove(invalid);
        }
    }
}

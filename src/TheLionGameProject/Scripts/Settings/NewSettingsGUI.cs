/*
 * On start, clones the first child Button five times along a quarter circle anchored at the
 * screen's right edge, with a radius of 40% of _Circle's width.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewSettingsGUI : MonoBehaviour {

	[SerializeField]
	RectTransform _Circle;

	// Use this for initialization
	void Start () 
    {
        _Circle.position = new Vector3(_Circle.position.x, 0);

        float radius = _Circle.rect.width * 0.4f;

        Button template = GetComponentInChildren<Button>();

        // The angles are 2, 22, 42, 62 and 82 degrees.
        for (int i = 2; i < 90; i += 20)
        {
            Button button = Instantiate(template);
            button.transform.SetParent(transform, false);
            button.transform.position = new Vector3(Screen.width - Mathf.Cos(Mathf.Deg2Rad * i) * radius, Mathf.Sin(Mathf.Deg2Rad * i) * radius);
        }
	}
}

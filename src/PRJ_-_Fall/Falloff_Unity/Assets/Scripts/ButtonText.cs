/*
 * Tints a Text by the interactable state of the nearest parent Button, checked every frame.
 * Without a parent Button, the text keeps its own color.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ButtonText : MonoBehaviour
{
    [SerializeField]
    Color _DisabledColor;

    Color _OriginalColor;

    Button _ButtonRef = null;

    Text _TextRef;

	void Start ()
    {
        _TextRef = GetComponent<Text>();
        // Saves the starting color, which is restored whenever the button becomes interactable
        // again.
        _OriginalColor = _TextRef.color;
        _ButtonRef = GetComponentInParent<Button>();
        if (_ButtonRef == null)
        {
            return;
        }
        StartCoroutine(SetInteractableColor());
	}


    IEnumerator SetInteractableColor()
    {
        while (true)
        {
            _TextRef.color = _ButtonRef.IsInteractable() ? _OriginalColor : _DisabledColor;
            yield return new WaitForEndOfFrame();
        }

    }
}

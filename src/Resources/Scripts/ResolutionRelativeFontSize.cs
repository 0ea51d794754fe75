using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Text))]
[ExecuteInEditMode]
public class ResolutionRelativeFontSize : MonoBehaviour {

    [SerializeField]
    float _Size;

    public enum FontSizeType {
        /// <summary>
        /// This will determine the font size based on the target screen's DPI, in physical units (like mm, inches)
        /// </summary>
        Physical,

        /// <summary>
        /// This will determine the font size based on a ratio of the screen height.
        /// Size should be an integer and be between 0 and 100, or a percentage between 0.0f and 1.0f
        /// </summary>
        ScreenRatio,

        /// <summary>
        /// Set a static font size
        /// </summary>
        Constant
    }

    [SerializeField]
    FontSizeType _SizeType;

    [SerializeField]
    bool _ContinousUpdate;

    Text _Text;

	// Use this for initialization
	void Awake () {
        _Text = GetComponent<Text>();

        _Text.fontSize = GetFontSize();
	}
	
    /// <summary>
    /// With ExecuteInEditMode this also runs in the editor. The size is only recalculated each
    /// frame when _ContinousUpdate is set.
    /// </summary>
    void Update() {
        if (_ContinousUpdate) {
            _Text.fontSize = GetFontSize();
        }
    }

    int GetFontSize() {
        switch(_SizeType) {
            case FontSizeType.Constant: {
                return Mathf.RoundToInt(_Size);
            }
            case FontSizeType.Physical: {
                // Dots per inch divided by 25.4 gives dots per millimetre, so _Size is in mm. 2 mm
                // at 326 dpi gives 26.
                return Mathf.RoundToInt((Screen.dpi / 25.4f) * _Size);
            }
            case FontSizeType.ScreenRatio: {
                // Below 1 the value is a fraction of screen height, otherwise a percentage. 0.05
                // and 5 both give 54 at 1080 px.
                if (_Size < 1.0f)
                    return Mathf.RoundToInt(Screen.height * _Size);

                return Mathf.RoundToInt(Screen.height * (_Size / 100.0f));
            }
            default: {
                return _Text.fontSize;
            }
        }

    }
}

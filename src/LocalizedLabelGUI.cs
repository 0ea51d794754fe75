using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Localization/Localized Label GUI")]
public class LocalizedLabelGUI : MonoBehaviour
{
    UnityEngine.UI.Text _Text;
    [SerializeField]
    LocalizationVariablePair[] _Variables;
    [SerializeField]
    int _LocalizationNumber = -1;

    void Start()
    {
        _Text = GetComponent<UnityEngine.UI.Text>();
        OnLocalizationChange();
        Localization.Subscribe(OnLocalizationChange);
    }

    void OnDestroy()
    {
        Localization.Unsubscribe(OnLocalizationChange);
    }

    public void SetLocalization(int LocalizationNumber)
    {
        _LocalizationNumber = LocalizationNumber;
        _Variables = new LocalizationVariablePair[0];
        OnLocalizationChange();
    }

    public void SetLocalization(int LocalizationNumber, params LocalizationVariablePair[] Variables)
    {
        _LocalizationNumber = LocalizationNumber;
        _Variables = Variables;
        OnLocalizationChange();
    }
    
    public void SetVariables(params LocalizationVariablePair[] Variables)
    {
        _Variables = new LocalizationVariablePair[0];
        _Variables = Variables;
        OnLocalizationChange();
    }

    /// <summary>
    /// Called whenever the language is changed or the component is initialized.
    /// </summary>
    public void OnLocalizationChange() 
    {
        if(_Text == null)
            _Text = GetComponent<UnityEngine.UI.Text>();

        // Sanity check
        if(_LocalizationNumber < 0) return;

        if(_Text != null)
        {
            if(_Variables.Length > 0)
                _Text.text = Localization.GetLocalization(_LocalizationNumber, _Variables);
            else
                _Text.text = Localization.GetLocalization(_LocalizationNumber);
        }
    }

    /// <summary>
    /// The number in the localization that the visual component corresponds to.
    /// </summary>
    public int LocalizationNumber
    {
        get { return _LocalizationNumber; }
    }

    /// <summary>
    /// Cached reference to the text component.
    /// </summary>
    public UnityEngine.UI.Text TextComponent
    {
        get
        {
            if(_Text == null)
                _Text = GetComponent<UnityEngine.UI.Text>();
            return _Text;
        }
    }
}

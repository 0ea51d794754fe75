using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class PurchaseButton : MonoBehaviour
{
    [SerializeField]
    private ShopHolderGUI _ShopHolderGUIRef;
    [SerializeField]
    private Button _ButtonRef;
    [SerializeField]
    private Text _TextRef;

    void Start()
    {
        _ShopHolderGUIRef = _ShopHolderGUIRef != null ? _ShopHolderGUIRef : FindObjectOfType<ShopHolderGUI>();
        _ShopHolderGUIRef.OnSelectionChanged += new ScrollSelector.ScrollSelectionChangedEventHandler(_ShopHolderGUIRef_OnSelectionChanged);
        _ButtonRef = _ButtonRef != null ? _ButtonRef : GetComponent<Button>();
        _TextRef = _TextRef != null ? _TextRef : GetComponentInChildren<Text>();
        _ShopHolderGUIRef_OnSelectionChanged(_ShopHolderGUIRef);
    }

    void OnDestroy()
    { _ShopHolderGUIRef.OnSelectionChanged -= new ScrollSelector.ScrollSelectionChangedEventHandler(_ShopHolderGUIRef_OnSelectionChanged);
    }

    void _ShopHolderGUIRef_OnSelectionChanged(ScrollSelector SelectorGUIRef)
    { if (_ShopHolderGUIRef.SelectedIAPRepresentation.IsOwned)
        {
            _TextRef.text = "Owned";
            _ButtonRef.interactable = false;
        }
        else
        {
            _TextRef.text = _ShopHolderGUIRef.SelectedIAPRepresentation.PriceAndCurrency;
            _ButtonRef.interactable = true;
        }
    }
}

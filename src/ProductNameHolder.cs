using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ProductNameHolder : MonoBehaviour
{
    [SerializeField]
    private Text _TextRef;
    [SerializeField]
    private ShopHolderGUI _ShopHolderRef;

    void Start()
    {
        _TextRef = _TextRef == null ? GetComponent<Text>() : _TextRef;
        _ShopHolderRef = _ShopHolderRef == null ? FindObjectOfType<ShopHolderGUI>() : _ShopHolderRef;
        _ShopHolderRef.OnSelectionChanged += new ScrollSelector.ScrollSelectionChangedEventHandler(_ShopHolderRef_OnSelectionChanged);
        _TextRef.text = "1000 Coins";
    }

    void OnDestroy()
    { _ShopHolderRef.OnSelectionChanged -= new ScrollSelector.ScrollSelectionChangedEventHandler(_ShopHolderRef_OnSelectionChanged);
    }

    void _ShopHolderRef_OnSelectionChanged(ScrollSelector SlectorGUIRef)
    {
        IAPProductRepresentation IAPRepresentation = SlectorGUIRef.SelectedItemRef.GetComponent<IAPProductRepresentation>();
        _TextRef.GetComponent<LocalizedLabelGUI>().SetLocalization(IAPRepresentation.LocalizedName);
    }
}

using UnityEngine;

public class ProductInfoGUI : MonoBehaviour
{
    void Start()
    {
        FindObjectOfType<ShopHolderGUI>().OnSelectionChanged += new ScrollSelector.ScrollSelectionChangedEventHandler(ProductInfoGUI_OnSelectionChanged);
        SetInfoActivity("coin_pack_id");
    }

    void OnDestroy()
    {
        ShopHolderGUI Holder = FindObjectOfType<ShopHolderGUI>();
        if (Holder != null)
        {
            Holder.OnSelectionChanged -= new ScrollSelector.ScrollSelectionChangedEventHandler(ProductInfoGUI_OnSelectionChanged);
        }
    }

    void ProductInfoGUI_OnSelectionChanged(ScrollSelector SelectorGUIRef)
    { IAPProductRepresentation IAPRepresentation = SelectorGUIRef.SelectedItemRef.GetComponent<IAPProductRepresentation>();
        string InfoName = string.Empty;
        if (IAPRepresentation != null)
        {
            InfoName = SelectorGUIRef.SelectedItemRef.GetComponent<IAPProductRepresentation>().ProductID;
        }
        SetInfoActivity(InfoName);
    }

    void SetInfoActivity(string infoName)
    {
        foreach (Transform Child in transform)
        {
            Child.gameObject.SetActive(Child.name == infoName);
        }
    }
}

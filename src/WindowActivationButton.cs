using UnityEngine;

public class WindowActivationButton : MonoBehaviour
{
    public GameObject ActivatedWindow;
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuWindowHandler : MonoBehaviour
{
    [SerializeField]
    private ShopHolderGUI _ShopWindowRef;
    [SerializeField]
    private AnimalSelectorGUI _AnimalWindowRef;
    [SerializeField]
    private GameObject _TravelWindowRef;
    [SerializeField]
    private GameObject _BonusWindowRef;
    [SerializeField]
    private bool _CanOverwriteCanvasRef;
    private GameObject _ActiveWindow;
    [SerializeField]
    private GameObject _LeftButtonRef;
    [SerializeField]
    private GameObject _RightButtonRef;
    [SerializeField]
    private GameObject _CenterButtonRef;
    [SerializeField]
    private Sprite[] AnimalSprites;
    [SerializeField]
    private Sprite[] ShopSprites;
    [SerializeField]
    private Sprite[] TravelSprites;
    [SerializeField]
    private RectTransform LeftPos;
    [SerializeField]
    private RectTransform CenterPos;
    [SerializeField]
    private RectTransform RightPos;
    [SerializeField]
    private RectTransform SelectedIndicator;
    private GameObject CurrentWindow;
    private GameObject[] Windows;
    [SerializeField]
    private GameObject[] Buttons;
    [SerializeField]
    private List<GameObject> ButtonsToHideWhenActive;
    [SerializeField]
    private bool HandleButtonsWithoutReference;

    void Start()
    {
        if (_CanOverwriteCanvasRef)
        {
            SettingsUI.AlwaysVisible = gameObject;
        }
    }

    void OnEnable()
    {
        if(CurrentWindow != null && !string.IsNullOrEmpty(CurrentWindow.name) && CurrentWindow.name.ToLower().Contains("shop"))
        {
            foreach(Animator AnimRef in GetComponentsInChildren<Animator>())
                AnimRef.SetTrigger("cheat");
        }
    }

    void OnGUI()
    {
        if (Input.GetKey(KeyCode.F12) && GUI.Button(new Rect(0f, 0f, 200f, 100f), "Reset Playerprefs"))
            {
                PlayerPrefs.DeleteAll();
                CustomPlayerPrefs.DeleteAll();
                Application.Quit();
            }
    }

    public void OnWindowSelectedButtonPressed(GameObject source)
    {
        SelectionSound.CanvasActivation = true;
        WindowActivationButton button = source.GetComponent<WindowActivationButton>();
        if (!HandleButtonsWithoutReference)
        {
            if (button == null || button.ActivatedWindow.activeSelf)
            {
                return;
            }
            CurrentWindow = button.ActivatedWindow;
            SettingsUI.Source = CurrentWindow;
            HideAllWindows();
            button.ActivatedWindow.SetActive(true);
            button.ActivatedWindow.GetComponent<Canvas>().enabled = true;
            Animator ButtonAnim = button.GetComponent<Animator>();
            if (ButtonAnim != null)
            {
                ButtonAnim.Play("TabButtonPop");
            }
        }
            bool IsReferenceInRemove = ButtonsToHideWhenActive.Contains(source);
            if (IsReferenceInRemove)
            {
                Animator TempAnim = source.GetComponent<Animator>();
                if (TempAnim != null)
                {
                    TempAnim.Play("DisableButton");
                }
                SelectedIndicator.gameObject.SetActive(false);
            }
            else
            {
                foreach (GameObject BottomButton in ButtonsToHideWhenActive)
                {
                    if (BottomButton != source)
                    {
                        Animator BottomButtonAnim = BottomButton.GetComponent<Animator>();
                        if(BottomButtonAnim != null)
                        {
                            if (!BottomButtonAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                            {
                                BottomButtonAnim.Play("RestoreButton");
                            }
                        }
                    }
                }
                SelectedIndicator.gameObject.SetActive(true);
                SelectedIndicator.transform.position = source.transform.position;
                Animator AnimRef = SelectedIndicator.GetComponent<Animator>();
                if (AnimRef != null)
                {
                    Animator SourceAnimRef = source.GetComponent<Animator>();
                    if(SourceAnimRef != null && SourceAnimRef.enabled)
                        AnimRef.Play("TabButtonPop");
                }
            }
    }

    void ShuffleButtonWindows()
    {
        GameObject SwapButton = _CenterButtonRef;
        if (CurrentWindow == _LeftButtonRef.GetComponent<WindowActivationButton>().ActivatedWindow)
        {
            SwapButton = _LeftButtonRef;
        }
        else if (CurrentWindow == _RightButtonRef.GetComponent<WindowActivationButton>().ActivatedWindow)
        {
            SwapButton = _RightButtonRef;
        }
        GameObject TempWindow = _CenterButtonRef.GetComponent<WindowActivationButton>().ActivatedWindow;
        _CenterButtonRef.GetComponent<WindowActivationButton>().ActivatedWindow = CurrentWindow;
        SwapButton.GetComponent<WindowActivationButton>().ActivatedWindow = TempWindow;
    }

    void SetButtonImages()
    {
        foreach (GameObject ButtonRef in Buttons)
        {
            GameObject ButtonWindow = ButtonRef.GetComponent<WindowActivationButton>().ActivatedWindow;
            ButtonRef.GetComponent<Image>().sprite = ButtonWindow.GetComponent<WindowButtonShuffler>().ActiveSprites[ButtonWindow == CurrentWindow ? 1 : 0];
        }
    }

    public void HideAllWindows()
    {
        _ShopWindowRef.gameObject.SetActive(false);
        _AnimalWindowRef.gameObject.SetActive(false);
        _TravelWindowRef.gameObject.SetActive(false);
        _BonusWindowRef.gameObject.SetActive(false);
    }
}

/*
 * Drives the pre-game menu canvas: it switches the visible canvas to the settings or the animal
 * selector and deactivates itself on a jump. Start replaces the selector reference with whatever
 * AnimalSelectorGUI is in the scene, overriding any inspector value.
 */
using UnityEngine;

public class PreGameUI : MonoBehaviour {

    public GameObject SettingsCanvas;
    public GameObject AnimalSelector;
    public Sprite DefaultAnimal;
	
	// Use this for initialization
	void Start () {
        AnimalSelector = FindObjectOfType<AnimalSelectorGUI>().gameObject;
	}

    public void OnJump() {
        print("Jump on gui");
        gameObject.SetActive(false); 
    }

    public void ShowSettings() {
        SettingsCanvas.SetActive(true);
        // SettingsUI.CloseSettings reads this flag; false makes it return to this menu rather than
        // to the selector.
        SettingsCanvas.GetComponent<SettingsUI>().FromAnimalselector = false;
        SettingsCanvas.GetComponent<Canvas>().enabled = true;
        AnimalSelector.GetComponent<Canvas>().enabled = false;
        GetComponent<Canvas>().enabled = false;
        GameObject.FindWithTag("ScoreUI").GetComponent<Canvas>().enabled = false;

        FindObjectOfType<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
    }

    public void ShowAnimalSelector() {
        AnimalSelector.SetActive(true);
        AnimalSelector.GetComponent<Canvas>().enabled = true;
        GetComponent<Canvas>().enabled = false;
    }
}

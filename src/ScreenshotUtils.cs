using UnityEngine;

public class ScreenshotUtils : MonoBehaviour {
    int index;
    bool hideGUI;

    //button gui for taking screenshots
    void OnGUI() {
        if (!hideGUI) {
            if (GUI.Button(new Rect(0, 0, 50, 50), "Shot" + Time.timeScale)) {
                // Hiding the GUI also blocks further shots until SetGUI runs.
                hideGUI = true;
                Invoke("CaptureScreenshot", 0.1f); //have to invoke with delay so the GUI can hide for the screenshot
            }

            if (Input.GetKey(KeyCode.V)) {
                hideGUI = true;
                Invoke("CaptureScreenshot", 0.1f);
            }
        }
    }

    void CaptureScreenshot() {
        // Saved at 4× screen resolution. The index restarts at 0 each launch, so names repeat
        // across sessions.
        Application.CaptureScreenshot("EVScreenshot_" + index + ".png", 4); //save a screenshots - but can only save 1 screenshot per cycle
        index++;
        print(Application.persistentDataPath);
        Invoke("SetGUI", 0.2f); //shows GUI again after a short delay
    }

    void SetGUI() {
        hideGUI = false;
    }
}

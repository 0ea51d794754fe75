/*
 * Raises an event when Escape is pressed and gives a base handler that only logs a warning.
 * Subclasses can override that handler or call DismissBaseHandling to remove it. Start resets the
 * time scale to 1, the yes button quits the application, and the no button hides this object's
 * Canvas.
 */
using UnityEngine;

public class EscapeKeyHandler : MonoBehaviour
{

    public delegate void EscapeKeyPressedHandler();

    public event EscapeKeyPressedHandler OnEscapePressed;

    void Start()
    {
        Time.timeScale = 1f;
        OnEscapePressed += EscapeKeyHandler_OnEscapePressed;
    }

    void OnDestroy()
    {
        OnEscapePressed -= EscapeKeyHandler_OnEscapePressed;
    }

    public virtual void EscapeKeyHandler_OnEscapePressed()
    {
        Debug.LogWarning("Basic Escape key handler does nothing just provides the event, and lets other's to deal with it");
    }

    public void DismissBaseHandling()
    {
        OnEscapePressed -= EscapeKeyHandler_OnEscapePressed;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (OnEscapePressed != null)
            {
                OnEscapePressed();
            }
        }
    }

    protected void OnEscapeConfirmed()
    {
        Application.Quit();
    }

    /// <summary>
    /// Stops the tutorial's coroutines and resets the time scale only when a TutorialHandler exists
    /// in the scene.
    /// </summary>
    public void RestartGame()
    {
        TutorialHandler tHandler = FindObjectOfType<TutorialHandler>();
        if (tHandler != null)
        {
            tHandler.StopAllCoroutines();
            Time.timeScale = 1.0f;
        }
        print("Restart pressed");
    }

    public void OnYesButtonPressed()
    {
        OnEscapeConfirmed();
    }

    public void OnNoButtonPressed()
    {
        GetComponent<Canvas>().enabled = false;
    }
}

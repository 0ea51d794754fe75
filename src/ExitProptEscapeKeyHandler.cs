using UnityEngine;

public class ExitProptEscapeKeyHandler : EscapeKeyHandler
{
    [SerializeField]
    private Canvas _ExitPromptRef;

    public override void EscapeKeyHandler_OnEscapePressed()
    { _ExitPromptRef.enabled = true; }
}

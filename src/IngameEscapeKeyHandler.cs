using UnityEngine;

public class IngameEscapeKeyHandler : EscapeKeyHandler
{
    [SerializeField]
    private GameControlGUI _PostGameCanvasRef;

    public override void EscapeKeyHandler_OnEscapePressed()
    {
        AvatarController AvatarRef = FindObjectOfType<AvatarController>();   
        if (AvatarRef != null)
        {
            if (AvatarRef.Jumped)
            {
                _PostGameCanvasRef.RestartGame();
            }
            else
            {
                _PostGameCanvasRef.BackToMenu();
            }
        }
    }
}

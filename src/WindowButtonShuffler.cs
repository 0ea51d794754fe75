using UnityEngine;

public class WindowButtonShuffler : MonoBehaviour
{
    /// <summary>
    /// The sprites of the button that opens this window: [0] while another window is shown, [1] while this one is.
    /// </summary>
    public Sprite[] ActiveSprites;
}

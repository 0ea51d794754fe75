using UnityEngine;

public class AnimalGenerator : MonoBehaviour
{
    /// <summary>
    /// Where the fan animals stand beside the checkpoint; the bonus coins are thrown from ten times its x, on the player's side.
    /// </summary>
    public Vector3 Position;
}

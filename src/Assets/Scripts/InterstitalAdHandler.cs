using UnityEngine;

public class InterstitalAdHandler : MonoBehaviour
{
}

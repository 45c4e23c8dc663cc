// Marker on the "WinnerAnimation" view, so the game play screen can find and remove win animations.
using UnityEngine;

public class WinnerAnimation : MonoBehaviour
{
}

// Stand-in for the Joystick Pack's Joystick: the stick's x, set by the host.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    /// <summary>From -1 to 1; host: set it.</summary>
    public float Horizontal { get; set; }
}

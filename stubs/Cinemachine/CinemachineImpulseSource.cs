// Stand-in for Cinemachine's CinemachineImpulseSource: plain; the camera is a renderer's business, so
// it logs and counts the impulses.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineImpulseSource : MonoBehaviour
    {
        /// <summary>Host: how many impulses were generated.</summary>
        public int Impulses { get; private set; }

        public void GenerateImpulse()
        {
            Impulses++;
            Debug.Log("Camera impulse");
        }
    }
}

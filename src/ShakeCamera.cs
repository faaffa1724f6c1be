/*
 * Fires the attached CinemachineImpulseSource each time the object is enabled; while b is true,
 * Update resets the object's rotation to identity every frame.
 */
using Cinemachine;
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
    private Vector3 shakePos = Vector3.zero;
    public float 强度;
    public float time = 0.1f;

    private Transform mtransform;
    private CinemachineImpulseSource impulse;
    public bool b;

    private void OnEnable()
    {
        mtransform = transform;

        impulse = GetComponent<CinemachineImpulseSource>();
        impulse.GenerateImpulse();
    }

    private void Update()
    {
        if (b == true)
        {
            mtransform.rotation = Quaternion.identity;
        }
    }
}

using UnityEngine;

/// <summary>
/// Destroys its object overtime seconds after it starts.
/// </summary>
public class 自动消失 : MonoBehaviour
{
    public float overtime;

    private void Start()
    {
        Destroy(gameObject, overtime);
    }
}

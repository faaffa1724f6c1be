/*
 * A MonoBehaviour whose Start and Update are empty.
 */
using UnityEngine;

public class jueseImage : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}

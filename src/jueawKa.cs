/*
 * Holds inspector values and caches its own Image component at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class jueawKa : MonoBehaviour
{
    public GameObject juese体;
    public Image i;
    public string 动画;
    public int 消耗;

    void Start()
    {   
        i = GetComponent<Image>();
       
    }

}

/*
 * On each boom call, plays a trigger on the prefab and sets its two image fills from the Slider on
 * this object and the value from the previous call.
 */
using UnityEngine;
using UnityEngine.UI;

public class 血条爆出 : MonoBehaviour
{
    //定义引用
    public GameObject canvas;
    [Header("只需填这个")]
    public Transform prefb;
    Slider  s;

    private void Start()
    {
        //引用自己
        s = GetComponent<Slider>();
    }
    float f = 1;

    public void boom()
    {
        血 b = prefb.GetComponent<血>();
        prefb.GetComponent<Animator>().SetTrigger("b");
        b.本体.fillAmount = f;

        // With value 30 and maxValue 100, 比例 is 0.3, so 遮罩 fills 0.7 and the next call's 本体 fills
        // 0.3.
        float 比例 = s.value / s.maxValue;
            
        b.遮罩.fillAmount = 1 - 比例;

        f = 比例;

    }
}

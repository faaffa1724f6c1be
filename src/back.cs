using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A team member's posture ring and its pressure points.
/// </summary>
public class back : MonoBehaviour
{
    public Image huan;
    public int 压力点;

    public void JiaHuan(float f)
    {
        huan.fillAmount += f;
    }

    public void 压力点加(int i)
    {
        压力点 += i;
    }
}

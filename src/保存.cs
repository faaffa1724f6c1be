using UnityEngine;

public class 保存 : MonoBehaviour
{
    /// <summary>
    /// Writes the PlayerPrefs to disk.
    /// </summary>
    public void SaveByPlayerPrefs()
    {
        PlayerPrefs.Save();
    }
}

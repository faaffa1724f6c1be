/*
 * Shows the player's Health on a separate Slider whose maximum is 80 plus the saved "HP" integer,
 * or 80 when no key is stored; LateUpdate copies h.Health each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthDisplay : MonoBehaviour
{
    private Slider s;
    public HealthController h;
    public Text t;

    private void Start()
    {
        s = GetComponent<Slider>();

        s.maxValue = 80 + PlayerPrefs.GetInt("HP");

        s.value = s.maxValue;
        t.text = s.maxValue.ToString();
    }

    private void LateUpdate()
    {
        s.value = h.Health;
        t.text = s.maxValue.ToString();
    }
}

/*
 * Drives a UI slider and tints its fill from a gradient according to the fraction of health left.
 */
using UnityEngine.UI;
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    public Slider slider;

    public Gradient gradient;
    public Image fill;

    public void SetMaxHealth(int health)
    {
        slider.maxValue = health;
        slider.value = health;

        fill.color = gradient.Evaluate(1);
    }

    public void SetHealth(int health)
    {
        slider.value = health;

        // normalizedValue maps value into 0 to 1 across the slider range. With a minimum of 0, a
        // maximum of 100 and health 25, it is 0.25.
        fill.color = gradient.Evaluate(slider.normalizedValue);
    }
}

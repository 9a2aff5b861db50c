/*
 * Shows currentValue over maxValue as an Image fill, recomputed each frame; for example, 25 of 100
 * gives 0.25. Pause greys the bar and Resume restores the colour captured in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PercentageBar : MonoBehaviour
{
    public Image barImage;
    public float maxValue = 100;
    public float currentValue = 100;
    private Color startingColor = Color.white;

    public void SetMaxValue(float maxValue)
    {
        this.maxValue = maxValue;
    }

    public void SetCurrentValue(float currentValue)
    {
        this.currentValue = currentValue;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Captured once, so colour changes made after Start are undone by Resume.
        startingColor = barImage.color;
    }

    public void Pause()
    {
        barImage.color = Color.gray;
    }

    public void Resume()
    {
        barImage.color = startingColor;
    }

    // Update is called once per frame
    void Update()
    {
        float percentageComplete = currentValue / maxValue ;
        if(barImage != null)
        {
            barImage.fillAmount = percentageComplete;
        }
    }
}

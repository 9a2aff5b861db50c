using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the Graphics under this object out and in; it fades in on Start and on OnEnable when its
/// flags ask for it.
/// </summary>
public class FadeObjectInOut : MonoBehaviour
{
    public bool fadeInOnStart = false;
    public bool fadeInOnEnable = false;

    private float fadeTime = 0.5f;

    void Start()
    {
        if (fadeInOnStart)
        {
            FadeIn();
        }
    }

    void OnEnable()
    {
        if (fadeInOnEnable)
        {
            FadeIn();
        }
    }

    public void FadeIn()
    {
        Fade(1.0f);
    }

    public void FadeOut()
    {
        Fade(0.0f);
    }

    private void Fade(float alpha)
    {
        foreach (Graphic graphic in GetComponentsInChildren<Graphic>())
        {
            graphic.CrossFadeAlpha(alpha, fadeTime, false);
        }
    }
}

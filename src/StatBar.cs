/*
 * Shows a value from 0 to 1 as the width of a bar image. FillAmount sets the goal and Update eases
 * the width toward that share of the original width, while FillRaw sets the width at once. When
 * the amount drops below 0.25 and a fader is assigned, a coroutine blinks the fader until the
 * amount rises above 0.25, then leaves it opaque.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

public class StatBar : MonoBehaviour
{
    public Image bar;
    public Image fader;
    
    Coroutine faderCoroutine;
    public Vector2 originSize;

    float fillAmount = 1f;
    public float FillAmount
    {
        get
        {
            return fillAmount;
        }
        set
        {
            fillAmount = value;
            CheckState();
        }
    }

    void Awake()
    {
        // An originSize set in the inspector is kept; otherwise the bar's starting size counts as
        // full.
        if (originSize.x == 0 || originSize.y == 0)
        {
            originSize = bar.rectTransform.sizeDelta;
        }
    }
    void Update()
    {
        Vector2 vector = bar.rectTransform.sizeDelta;
        // Uses unscaled time so the bar still moves while time is slowed; each frame closes 8 ×
        // frame time of the gap, about 13% at 60 fps.
        vector.x = Mathf.Lerp(vector.x, fillAmount * originSize.x, Time.unscaledDeltaTime * 8);

        bar.rectTransform.sizeDelta = vector;
    }

    public void FillRaw(float fillValue)
    {
        // Repeats the Awake check so FillRaw works even when called before this object's Awake.
        if (originSize.x == 0 || originSize.y == 0)
        {
            originSize = bar.rectTransform.sizeDelta;
        }
        Vector2 vector = bar.rectTransform.sizeDelta;
         vector.x = fillValue * originSize.x;

        bar.rectTransform.sizeDelta = vector;
    }

    void CheckState()
    {
        // The stored coroutine reference keeps a second blink from starting while one runs.
        if (fader != null && fillAmount < 0.25f && faderCoroutine == null)
        {
            faderCoroutine = StartCoroutine(FaderCoroutine(Color.white));
        }
    }

    IEnumerator FaderCoroutine(Color fadeColor)
    {
        Color color = fadeColor;
        color.a = 0;

        // Alpha starts at 0, so the first pass only fades in; later passes start from 1 and fade
        // out then in, each half taking about an eighth of a second of scaled time.
        while (fillAmount <= 0.25f)
        {
            while (color.a > 0)
            {
                color.a = color.a - Time.deltaTime * 8;
                fader.color = color;
                yield return 0;
            }
            while (color.a < 1)
            {
                color.a = color.a + Time.deltaTime * 8;
                fader.color = color;
                yield return 0;
            }
            color.a = 1;
            fader.color = color;
        }

        color.a = 1;
        fader.color = color;
        faderCoroutine = null;
    }
}

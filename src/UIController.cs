/*
 * Shared game-screen widgets reached through Instance, which searches the scene on first use and
 * again after the found object is destroyed. FadeTo and ShowProgressBar each keep their own
 * running coroutine and stop it before starting the next one. A new fade or bar therefore replaces
 * the old one, instead of two coroutines writing the same image every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The game screen's shared parts: money text, damage flash, full-screen fader and progress bar.
/// Fades and the progress bar run in real time, so they go on while time is frozen.
/// </summary>
public class UIController : MonoBehaviour
{
	static UIController instance;

	public static UIController Instance {
		get {
			if (instance == null) instance = FindObjectOfType<UIController>();
			return instance;
		}
	}

	public Text moneyText;
	public Image damageFader;
	public Image fader;
	public StatBar progressBar;
	public Image progressBarIcon;

	Coroutine fadeCoroutine;
	Coroutine progressCoroutine;

	public void SetMoney(int money)
	{
		moneyText.text = money.ToString();
	}

	public void FadeTo(Color color, float seconds)
	{
		if (fadeCoroutine != null)
		{
			StopCoroutine(fadeCoroutine);
		}
		fadeCoroutine = StartCoroutine(FadeCoroutine(color, seconds));
	}

	IEnumerator FadeCoroutine(Color color, float seconds)
	{
		fader.gameObject.SetActive(true);
		Color from = fader.color;
		float start = Time.realtimeSinceStartup;
		while (start + seconds > Time.realtimeSinceStartup)
		{
			// t runs from 0 toward 1. Example: fading from alpha 0 to 1 over 2 s gives alpha 0.25
			// at 0.5 s.
			float t = (Time.realtimeSinceStartup - start) / seconds;
			fader.color = new Color(Mathf.Lerp(from.r, color.r, t), Mathf.Lerp(from.g, color.g, t), Mathf.Lerp(from.b, color.b, t), Mathf.Lerp(from.a, color.a, t));
			yield return 0;
		}
		fader.color = color;
		// With seconds of 0 or less the loop is skipped and the colour is set at once. A fade to
		// alpha 0 also deactivates the fader.
		fader.gameObject.SetActive(color.a > 0);
	}

	public void ShowProgressBar(Sprite icon, float from, float to, float seconds, bool hideOnEnd)
	{
		if (progressCoroutine != null)
		{
			StopCoroutine(progressCoroutine);
		}
		progressCoroutine = StartCoroutine(ProgressCoroutine(icon, from, to, seconds, hideOnEnd));
	}

	IEnumerator ProgressCoroutine(Sprite icon, float from, float to, float seconds, bool hideOnEnd)
	{
		progressBarIcon.sprite = icon;
		progressBar.gameObject.SetActive(true);
		progressBar.FillRaw(from);
		float start = Time.realtimeSinceStartup;
		while (start + seconds > Time.realtimeSinceStartup)
		{
			progressBar.FillAmount = Mathf.Lerp(from, to, (Time.realtimeSinceStartup - start) / seconds);
			yield return 0;
		}
		progressBar.FillAmount = to;
		// Without hideOnEnd, the bar stays shown at the value to until something else hides it.
		if (hideOnEnd)
		{
			progressBar.gameObject.SetActive(false);
		}
	}
}

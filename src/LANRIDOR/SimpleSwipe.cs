using UnityEngine;
namespace LANRIDOR
{
public class SimpleSwipe : MonoBehaviour {

	// Смещение за кадр по осям
	public float dx;
	public float dy;
	public bool isUnscaledDeltaTime;
	private float mouseCurrX;
	private float mousePrevX;
	private float mouseCurrY;
	private float mousePrevY;
	private bool sampling;
	private float samplingTime;
	public bool isOn = true;

	/// <summary>
	/// Turning off clears the stored positions and deltas, and either call stops sampling, so no old
	/// movement carries over.
	/// </summary>
	public void SetIsOn(bool b) {
		isOn = b;
		// Sampling starts again only with the next press.
		sampling = false;
		if (!isOn) {
			mouseCurrX = 0;
			mousePrevX = 0;
			mouseCurrY = 0;
			mousePrevY = 0;
			dy = 0;
			dx = 0;
		}
	}

	void Update () {
		if ( isOn ) {
			if (Input.GetMouseButtonDown(0)) {
				// Sampling stays active for up to 1000 seconds after a press.
				samplingTime = 1000;
				sampling = true;
				dy = 0;
				mouseCurrX = Input.mousePosition.x;
				mousePrevX = mouseCurrX;
				mouseCurrY = Input.mousePosition.y;
				mousePrevY = mouseCurrY;
			}
			// Releasing the button turns swiping off for good until SetIsOn(true) is called again.
			if (Input.GetMouseButtonUp(0)) {
				isOn = false;
				dy = 0;
				dx = 0;
			}
			if (samplingTime < 0) {
				samplingTime = 0;
				sampling = false;
			} else {
				if (isUnscaledDeltaTime) {
					samplingTime -= Time.unscaledDeltaTime;
				} else {
					samplingTime -= Time.deltaTime;
				}
				if (sampling) {
					mousePrevX = mouseCurrX;
					mouseCurrX = Input.mousePosition.x;
					dx = mouseCurrX - mousePrevX;
					mousePrevY = mouseCurrY;
					mouseCurrY = Input.mousePosition.y;
					dy = mouseCurrY - mousePrevY;
				}
			}
			// dx and dy end up as per-frame pixel movement times the frame time. For example, 10
			// px at 0.02 s gives 0.2.
			if (isUnscaledDeltaTime) {
				dx *= Time.unscaledDeltaTime;
				dy *= Time.unscaledDeltaTime;
			} else {
				dx *= Time.deltaTime;
				dy *= Time.deltaTime;
			}
		} else {
			dx = 0;
			dy = 0;
		}
	}
}
}

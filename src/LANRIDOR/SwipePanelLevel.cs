using UnityEngine;
namespace LANRIDOR
{
public class SwipePanelLevel : MonoBehaviour {

	//--TRIGGER SETTINGS--//

		// Бордюр, который ограничивает изображение уровня, с левой стороны
	public float leftBorderX;

		// Спид всплывания уровня на экране
	public float speed = 1;

	//- - - SET THESE SETTINGS - - -//
	public bool isOn;
	private Transform tr;
	private RectTransform rtr;
	private Vector3 target;
	private Vector3 targetStart;
	private Vector3 posStart;
	private Vector3 posDelta;
	private float px;
        // Выполняется один при запуске программы
	void Awake() {
		tr = GetComponent<Transform> ();
		rtr = GetComponent<RectTransform> ();
	}

    // Активен ли этот объект. FALSE - пользоваться окном уровней нельзя.
	public void SetActiveSwipe(bool b) {
		isOn = b;
		if (isOn) {
			targetStart = Input.mousePosition;
			posStart = tr.position;
            px = tr.position.x;
		}
	}
	
          // Постоянный метод каждый неизвестный, но быстрый отрезок времени, пока программа работает
	void Update () {

		if ( isOn ) {
			// Only the horizontal pointer movement moves the panel.
			target = posStart + new Vector3((Input.mousePosition - targetStart).x, 0, 0);
            // This eases toward the target, and the speed scales with frame time.
            px = Mathf.Lerp(px, target.x, Time.deltaTime * speed); 
			tr.position = new Vector3(px, tr.position.y, tr.position.z);
			// Clamps the panel between leftBorderX and half the screen width, and keeps px in step
			// so easing doesn't drift past the edge.
			if (leftBorderX > tr.position.x) {
				tr.position = new Vector3(leftBorderX, tr.position.y, tr.position.z);
                px = leftBorderX;
			} else {
				Vector3 p = tr.position;
				if (p.x > Screen.width / 2)	
                {
					tr.position = new Vector3(Screen.width / 2, tr.position.y, tr.position.z);
                    px = Screen.width / 2;
                }
			}
		}
	}
 }
}

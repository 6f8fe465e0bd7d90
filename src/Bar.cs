/*
 * Displays an integer fill level on a UI bar, either by toggling one child per unit or by scaling
 * a tiled image's width; Start records that width, then empties the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar : MonoBehaviour {
    public enum Type {
        LayoutGroup,
        Tiled
    }
    public Type type;
    [SerializeField]
    int fill;
    public int Fill {
        get {
            return fill;
        }
        set {
            fill = value;
            switch (type) {
                case Type.LayoutGroup:
                    for (int i = 0; i < childsBgs.Length; i++) {
                        childsBgs[i].SetActive (i < fill);
                    }
                    break;
                case Type.Tiled:
                    var size = originSize;
                    // Width scales by fill over total, e.g. 200 wide, fill 3, total 10 gives 60.
                    size.x = (originSize.x * fill) / total;
                    onTiles.rectTransform.sizeDelta = size;
                    break;
            }
        }
    }
    public GameObject[] childsBgs;
    public Image onTiles;
    Vector2 originSize;
    Rect originRect;

    public int total = 10;

    void Start () {
        if (type == Type.Tiled) {
            // Must be captured before Fill is set, since the setter rescales from it.
            originSize = onTiles.rectTransform.sizeDelta;
        }
        Fill = 0;
    }


    void Update () {
    
    }
}

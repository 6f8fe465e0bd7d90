/*
 * Steps a horizontal ScrollRect by a fixed number of items. ScrollLeft and ScrollRight move a
 * normalized target by itemsPerScroll over the item count and clamp it to 0..1. They then restart
 * a coroutine that eases the view toward that target. The item count is read once in Start, from
 * the content's first child when contentIsChild is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScrollViewHelper : MonoBehaviour {

    public ScrollRect scrollRect;
    public int itemsPerScroll = 3;
    public int totalItems;
    public bool contentIsChild = true;

	// Use this for initialization
	void Start () {
	    if (scrollRect == null)
	    {
	        scrollRect = GetComponent<ScrollRect>();
	    }
        if (contentIsChild)
	    {
	        // With contentIsChild the items sit under the content's first child, which must exist.
	        totalItems = scrollRect.content.GetChild(0).childCount;
	    }
	    else
	    {
            totalItems = scrollRect.content.childCount;
	    }

        scrollTarget = scrollRect.horizontalNormalizedPosition;
	}

    float scrollTarget;

    public void ScrollRight()
    {
        // For example, 3 items per scroll out of 12 moves the target by 0.25; a totalItems of 0
        // gives infinity, which the clamp turns into the far end.
        scrollTarget += itemsPerScroll/(float)totalItems;
        if (scrollTarget > 1f)
        {
            scrollTarget = 1f;
        }
        MoveScroll();
    }

    public void ScrollLeft()
    {
        scrollTarget -= itemsPerScroll / (float)totalItems;
        if (scrollTarget < 0f)
        {
            scrollTarget = 0f;
        }
        MoveScroll();
    }
    Coroutine moveScrollCoroutine;
    void MoveScroll()
    {
        // Only one easing coroutine runs, so a new press retargets the scroll instead of competing
        // with the old one.
        if (moveScrollCoroutine != null)
        {
            StopCoroutine(moveScrollCoroutine);
        }
        moveScrollCoroutine = StartCoroutine(MoveScrollCoroutine());
    }
       

    IEnumerator MoveScrollCoroutine()
    {
        // Halves the gap each frame and ends once the position is within 0.001 of the target.
        while (Mathf.Abs(scrollRect.horizontalNormalizedPosition - scrollTarget) > 0.001f)
        {
            scrollRect.horizontalNormalizedPosition = Mathf.Lerp(scrollRect.horizontalNormalizedPosition, scrollTarget, 0.5f);
            yield return 0;
        }
    }

}

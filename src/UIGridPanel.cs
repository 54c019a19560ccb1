using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrolling content that clones SlidingGrid once per element, laid out in a row (AddElementWidth)
/// or a column (AddElementHeight), and grows its own size to hold them.
/// </summary>
public class UIGridPanel : MonoBehaviour
{
    public Transform SlidingGrid;

    private List<Transform> elements = new List<Transform>();
    private float width;
    private float height;

    public void CleanElement(bool isResetPosition = true)
    {
        for (int i = 0; i < elements.Count; i++)
        {
            // Taken out at once: a rebuild in the same frame looks up the new elements only.
            elements[i].SetParent(null);
            Destroy(elements[i].gameObject);
        }
        elements.Clear();
        width = 0;
        height = 0;
        if (isResetPosition)
        {
            (transform as RectTransform).anchoredPosition = Vector2.zero;
        }
    }

    public Transform AddElementWidth()
    {
        Transform element = CreateElement();
        element.localPosition = new Vector3(width, 0, 0);
        width += (SlidingGrid as RectTransform).sizeDelta.x;
        RectTransform rc = transform as RectTransform;
        rc.sizeDelta = new Vector2(width, rc.sizeDelta.y);
        return element;
    }

    public Transform AddElementHeight(bool isResetPosition = false)
    {
        Transform element = CreateElement();
        element.localPosition = new Vector3(0, -height, 0);
        height += (SlidingGrid as RectTransform).sizeDelta.y;
        RectTransform rc = transform as RectTransform;
        rc.sizeDelta = new Vector2(rc.sizeDelta.x, height);
        if (isResetPosition)
        {
            rc.anchoredPosition = Vector2.zero;
        }
        return element;
    }

    private Transform CreateElement()
    {
        Transform element = Instantiate(SlidingGrid) as Transform;
        element.SetParent(transform);
        element.localScale = Vector3.one;
        element.gameObject.SetActive(true);
        elements.Add(element);
        return element;
    }
}

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lifts a guided object above the guide background: a UI object gets its own sorting canvas, a
/// 3D object is moved to another layer. The old canvas settings are kept so they can be restored.
/// </summary>
public class ChangeGameObjectShowlayer : MonoBehaviour
{
    public static Canvas GetObjectParentWithCanvas(GameObject obj)
    {
        Transform parent = obj.transform.parent;
        while (parent != null)
        {
            Canvas canvas = parent.GetComponent<Canvas>();
            if (canvas != null)
            {
                return canvas;
            }
            parent = parent.parent;
        }
        return null;
    }

    public static void SetUIObjectLayer(GameObject obj, int order, GuideSelectObject selectObject, int parentOrder)
    {
        Canvas canvas = obj.GetComponent<Canvas>();
        selectObject.guideUIHasCanvas = canvas != null;
        if (canvas == null)
        {
            canvas = obj.AddComponent<Canvas>();
        }
        selectObject.guideUICanvasOverrideSorting = canvas.overrideSorting;
        selectObject.guideUICanvasSortingOrder = canvas.sortingOrder;

        selectObject.guideUIHasGraphRaycaster = obj.GetComponent<GraphicRaycaster>() != null;
        if (!selectObject.guideUIHasGraphRaycaster)
        {
            obj.AddComponent<GraphicRaycaster>();
        }

        canvas.overrideSorting = true;
        canvas.sortingOrder = parentOrder + order;
    }

    public void ResetUIObjectLayer(GameObject obj, bool hasCanvas, bool overrideSorting, int sortingOrder, bool hasGraphRaycaster)
    {
        Canvas canvas = obj.GetComponent<Canvas>();
        if (!hasGraphRaycaster)
        {
            Destroy(obj.GetComponent<GraphicRaycaster>());
        }
        if (hasCanvas)
        {
            canvas.overrideSorting = overrideSorting;
            canvas.sortingOrder = sortingOrder;
        }
        else
        {
            // The raycaster needs the canvas until it is gone at the end of this frame.
            StartCoroutine(DestroyCanvas(canvas));
        }
    }

    private IEnumerator DestroyCanvas(Canvas canvas)
    {
        yield return null;
        Destroy(canvas);
    }

    public static void Set3DObjectLayer(GameObject obj, int layer)
    {
        obj.layer = layer;
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            Set3DObjectLayer(obj.transform.GetChild(i).gameObject, layer);
        }
    }
}

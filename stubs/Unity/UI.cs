// Stand-in for UnityEngine.UI (uGUI components as holders of the values the code sets and reads) and the UI types Unity keeps in UnityEngine (Canvas, UIVertex).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public float scaleFactor = 1;
        public bool overrideSorting;
        public int sortingOrder;
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Text : Graphic
    {
        private static readonly Regex RichTextTag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>");

        [SerializeField]
        protected string m_Text = string.Empty;

        public int fontSize = 14;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in RichTextTag.Replace(m_Text, string.Empty).Split('\n'))
                {
                    longest = Math.Max(longest, line.Length);
                }
                // Gives fontSize units per character of the longest line, with rich-text tags
                // removed. Unity measures the font's glyphs, so these numbers will not match
                // Unity's.
                return longest * fontSize;
            }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        public float preferredWidth
        {
            get { return sprite == null ? 0 : sprite.rect.width; }
        }

        public void SetNativeSize()
        {
            if (sprite != null)
            {
                rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            }
        }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler
    {
        public bool interactable = true;

        public Image image
        {
            get { return GetComponent<Image>(); }
        }

        public bool IsInteractable()
        {
            return interactable;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable() && EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Unity's Button reacts only to the left pointer button. Here any button clicks it.
            if (IsActive() && IsInteractable())
            {
                // As the engine's event dispatch does, a listener's exception is logged and the game goes on.
                Engine.Guard(onClick.Invoke);
            }
        }
    }

    public class Slider : Selectable
    {
        [SerializeField]
        protected float m_Value;

        [Serializable]
        public class SliderEvent : UnityEvent
        {
        }

        // Runs when the value changes (the float Unity passes is left out: the calls read the value).
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return m_Value; }
            set
            {
                float old = m_Value;
                // Always clamped to 0..1. Unity clamps to minValue and maxValue, which default to
                // 0 and 1, and can round to whole numbers.
                m_Value = Math.Min(1f, Math.Max(0f, value));
                if (m_Value != old)
                {
                    onValueChanged.Invoke();
                }
            }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField]
        protected string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing = Vector2.zero;
    }

    public class GraphicRaycaster : UIBehaviour
    {
    }

    public abstract class BaseVertexEffect : UIBehaviour
    {
        public abstract void ModifyVertices(List<UIVertex> verts);
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
    }

    public class Outline : Shadow
    {
    }
}

// Stand-in for UnityEngine.UI (Unity engine), written from the game's calls; nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
    }

    // Raises onValueChanged in LateUpdate whenever the content's local position moved since the last frame.
    public class ScrollRect : MonoBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        public RectTransform content;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        Vector3 lastContentPosition;
        bool seen;

        /// <summary>
        /// Computed only from the content's sizeDelta and anchoredPosition against this object's
        /// sizeDelta, with no setter, unlike Unity, which measures content and viewport bounds;
        /// content 300 high in a 100 view at y 50 gives y 0.75.
        /// </summary>
        public Vector2 normalizedPosition
        {
            get
            {
                RectTransform view = transform as RectTransform;
                Vector2 range = content.sizeDelta - (view != null ? view.sizeDelta : Vector2.zero);
                Vector2 p = content.anchoredPosition;
                return new Vector2(range.x > 0 ? Mathf.Clamp01(-p.x / range.x) : 0f, range.y > 0 ? 1f - Mathf.Clamp01(p.y / range.y) : 0f);
            }
        }

        void LateUpdate()
        {
            if (content == null)
                return;
            Vector3 position = content.localPosition;
            bool moved = seen && position != lastContentPosition;
            lastContentPosition = position;
            seen = true;
            if (moved)
                onValueChanged.Invoke(normalizedPosition);
        }
    }
}

// Stand-ins for Unity UI's controls, canvases and layout: they hold what the scripts and the scene set;
// a click or a value change is raised through their events (Button.onClick.Invoke(), ...).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour
    {
        public bool IsActive() { return isActiveAndEnabled; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool isOnValue;

        public bool isOn
        {
            get { return isOnValue; }
            set { if (isOnValue != value) { isOnValue = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        public float maxValue = 1f;
        float valueValue;

        public float value
        {
            get { return valueValue; }
            // Not clamped to maxValue, unlike Unity's Slider, which clamps first, so with maxValue
            // 1 setting 2 stores and raises 2.
            set { if (valueValue != value) { valueValue = value; onValueChanged.Invoke(value); } }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class ScrollRect : UIBehaviour
    {
        public float horizontalNormalizedPosition;
        public float verticalNormalizedPosition;
    }

    public class HorizontalLayoutGroup : UIBehaviour
    {
        public float spacing;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public Material material;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }
}
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        public Vector2 anchorMin, anchorMax;
        /// <summary>
        /// Always centred as if the pivot were 0.5, 0.5, unlike Unity, which also uses pivot and
        /// anchors, so sizeDelta (200, 100) gives x -100, y -50.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }

        internal void CopyRectFrom(RectTransform other)
        {
            anchoredPosition = other.anchoredPosition;
            sizeDelta = other.sizeDelta;
            anchorMin = other.anchorMin;
            anchorMax = other.anchorMax;
        }
    }
}

// Stand-in for the Unity engine: UI components, UnityEvents, pointer events and scene loading.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta, scrollDelta;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IScrollHandler { void OnScroll(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    // Setting isOn does not notify; a click flips it and fires onValueChanged.
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        /// <summary>
        /// Unlike Unity, where setting isOn fires onValueChanged.
        /// </summary>
        public bool isOn;
        public ToggleEvent onValueChanged = new ToggleEvent();
    }

    // A drag moves the content by its delta, a wheel step by a hundredth, over a content 1000 wide.
    public class ScrollRect : Behaviour, IDragHandler, IScrollHandler
    {
        public bool horizontal = true;
        public float horizontalNormalizedPosition;

        public void OnDrag(PointerEventData eventData)
        {
            if (horizontal) horizontalNormalizedPosition -= eventData.delta.x / 1000f;
        }

        public void OnScroll(PointerEventData eventData)
        {
            if (horizontal) horizontalNormalizedPosition -= eventData.scrollDelta.y / 100f;
        }
    }

    public class GraphicRaycaster : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // A load takes effect at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadLater(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.SceneName };
    }
}

// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems),
// written for this project from its callers: not Unity's code. A rect is its RectTransform's
// position plus or minus half its sizeDelta.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    // Each copy has its own onClick: listeners are added at run time and are not copied.
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    // Lays out its active children in cells, left to right and top to bottom, inside its rect.
    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);

        internal void Layout()
        {
            Vector2 size = ((RectTransform)transform).sizeDelta;
            int columns = Math.Max(1, (int)(size.x / cellSize.x));
            int cell = 0;
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    child.localPosition = new Vector3(-size.x / 2 + cellSize.x * (cell % columns + 0.5f), size.y / 2 - cellSize.y * (cell / columns + 0.5f));
                    cell++;
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        void Awake()
        {
            current = this;
        }

        // The active Images and Texts whose rect holds the point, topmost (latest drawn) first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (Transform root in Engine.roots.ToArray())
            {
                Collect(root, eventData.position, raycastResults);
            }
        }

        static void Collect(Transform transform, Vector2 point, List<RaycastResult> hits)
        {
            if (!transform.gameObject.activeSelf)
            {
                return;
            }
            if (transform is RectTransform rect && rect.GetComponent<UI.Graphic>() != null
                && Math.Abs(point.x - rect.position.x) <= rect.sizeDelta.x / 2 && Math.Abs(point.y - rect.position.y) <= rect.sizeDelta.y / 2)
            {
                hits.Insert(0, new RaycastResult { gameObject = transform.gameObject });
            }
            foreach (Transform child in transform.children)
            {
                Collect(child, point, hits);
            }
        }
    }

    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}

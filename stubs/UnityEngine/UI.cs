// Stand-in for the Unity engine (not Unity's code): the UI and event-system types the game's
// scripts call. Nothing is drawn; a raycast hit is a rect test in world units.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;

        /// <summary>
        /// Unity's Selectable.image returns the button's target graphic as an Image. This stub
        /// returns whatever Image sits on the same object.
        /// </summary>
        public Image image => GetComponent<Image>();
    }

    public class Canvas : Behaviour { }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800f, 600f);
        public float matchWidthOrHeight;
    }

    public class GraphicRaycaster : MonoBehaviour
    {
        /// <summary>
        /// Every active Graphic under this object with raycastTarget whose rect (its world position
        /// ± sizeDelta × its world scale / 2) holds the screen point mapped through Camera.main.
        /// </summary>
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Vector3 point = Camera.main.ScreenToWorldPoint(eventData.position);
            foreach (Graphic graphic in GetComponentsInChildren<Graphic>())
            {
                RectTransform rect = graphic.rectTransform;
                if (!graphic.isActiveAndEnabled || !graphic.raycastTarget || rect is null) continue;
                Vector3 centre = rect.position, scale = rect.lossyScale;
                if (Mathf.Abs(point.x - centre.x) <= Mathf.Abs(rect.sizeDelta.x * scale.x) / 2f && Mathf.Abs(point.y - centre.y) <= Mathf.Abs(rect.sizeDelta.y * scale.y) / 2f)
                    resultAppendList.Add(new RaycastResult { gameObject = graphic.gameObject });
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        void OnEnable() => current = this;

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            // Unity's EventSystem clears the list and sorts hits by depth and order. This stub
            // does neither: it appends hits in FindObjectsOfType order, so a reused list keeps its
            // old entries.
            foreach (UI.GraphicRaycaster raycaster in Object.FindObjectsOfType<UI.GraphicRaycaster>())
                if (raycaster.enabled) raycaster.Raycast(eventData, raycastResults);
        }
    }
}

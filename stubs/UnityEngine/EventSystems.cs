// Stand-in for Unity's event system: a pointer click reaches every IPointerClickHandler on the object.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public GameObject pointerPress { get; set; }
    }

    public class UIBehaviour : MonoBehaviour { }

    public class EventTrigger : MonoBehaviour, IPointerClickHandler
    {
        public virtual void OnPointerClick(PointerEventData eventData) { }
    }
}

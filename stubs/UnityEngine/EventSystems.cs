// Stands in for UnityEngine.EventSystems: the pointer click interface, its event data and the UI behaviour base.
namespace UnityEngine.EventSystems
{
    public class PointerEventData { public Vector2 position; }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}

// Stand-in for UnityEngine.EventSystems: the UI's event system with its drag threshold.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public int pixelDragThreshold = 10;
    }
}

// Stand-in for Unity's UIBehaviour, the base of every UI component (in UnityEngine.EventSystems, as in Unity).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}

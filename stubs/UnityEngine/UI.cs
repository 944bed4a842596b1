// Stand-in for the Unity engine's UI Text (not the engine): it keeps its text and draws nothing.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }
}

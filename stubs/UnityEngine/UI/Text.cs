// A plain stand-in for the Unity engine's UI text, not the real thing: it only keeps its text.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

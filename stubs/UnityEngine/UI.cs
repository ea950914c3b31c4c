// Stands in for the Unity engine's UI components: plain holders of the text they show.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class InputField : Behaviour
    {
        public string text;
    }
}

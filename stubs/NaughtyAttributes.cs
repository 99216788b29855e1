// Stand-in for NaughtyAttributes: [Button] marks a method as an inspector button.
namespace NaughtyAttributes
{
    public class ButtonAttribute : System.Attribute
    {
        public ButtonAttribute(string text) { }
    }
}

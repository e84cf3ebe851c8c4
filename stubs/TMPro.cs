// A stand-in for TextMeshPro, which runs only inside the Unity player: just the members that src/
// and example/ call.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";

        public void SetText(string sourceText, float arg0)
        {
            this.text = string.Format(sourceText, arg0);
        }

        // The flag is for an input field, which nothing here has.
        public void SetText(string sourceText, bool syncTextInputBox)
        {
            this.text = sourceText;
        }
    }
}

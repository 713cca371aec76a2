// Stand-in for TextMesh Pro (namespace TMPro): the UI text label and the input field, on the same UI
// bases as UnityEngine.UI (Graphic, Selectable).
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text = string.Empty;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }

        string current = string.Empty;
        public SubmitEvent onEndEdit = new SubmitEvent();
        public SubmitEvent onSubmit = new SubmitEvent();
        public string text
        {
            get { return current; }
            set { current = value ?? string.Empty; }
        }

        /// <summary>A player types text and presses Enter: only when the field can be used; raises
        /// onSubmit then onEndEdit. True if it was submitted.</summary>
        public bool Submit(string typed)
        {
            if (!IsInteractable()) return false;
            text = typed;
            onSubmit.Invoke(current);
            onEndEdit.Invoke(current);
            return true;
        }
    }
}

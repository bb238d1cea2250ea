// A stand-in for Unity, written from the game's calls: a UI drop-down list. Setting another value
// shows that option's text in the caption and tells the listeners of onValueChanged.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;

            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        int chosen;

        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        public DropdownEvent onValueChanged = new DropdownEvent();

        public int value
        {
            get { return chosen; }
            set
            {
                if (chosen == value) return;
                chosen = value;
                RefreshShownValue();
                onValueChanged.Invoke(chosen);
            }
        }

        public void RefreshShownValue()
        {
            if (captionText != null)
                captionText.text = chosen >= 0 && chosen < options.Count ? options[chosen].text : "";
        }
    }
}

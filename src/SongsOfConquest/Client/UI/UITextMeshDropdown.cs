using System;
using System.Collections.Generic;

namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// A dropdown of text options; the value is the index of the picked option.
    /// </summary>
    public class UITextMeshDropdown : UITransform
    {
        public class Option
        {
            public Option(string text)
            {
                Text = text;
            }

            public string Text { get; }
        }

        private List<Option> _options = new List<Option>();
        private int _dropdownValue;

        public event Action OnDropdownValueChanged;

        /// <summary>
        /// Setting it is the user's pick, and raises OnDropdownValueChanged.
        /// </summary>
        public int DropdownValue
        {
            get => _dropdownValue;
            set
            {
                _dropdownValue = value;
                OnDropdownValueChanged?.Invoke();
            }
        }

        public void SetDropdownOptions(List<Option> options)
        {
            _options = options;
        }
    }
}

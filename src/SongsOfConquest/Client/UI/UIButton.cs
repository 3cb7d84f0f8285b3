using System;
using UnityEngine;
using UnityEngine.UI;

namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// A labelled button; OnClicked is raised when its Button is clicked.
    /// </summary>
    public class UIButton : UITransform
    {
        [SerializeField]
        private UITextMesh _label;

        public Action OnClicked;

        public string Text
        {
            get => _label.Text;
            set => _label.Text = value;
        }

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() => OnClicked?.Invoke());
        }
    }
}

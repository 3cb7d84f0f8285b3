// Stand-in for UnityEngine.InputSystem's keyboard, fed by the same pressed keys as Input. Not the
// engine.
namespace UnityEngine.InputSystem
{
    public class KeyControl
    {
        private readonly KeyCode _key;

        internal KeyControl(KeyCode key)
        {
            _key = key;
        }

        public bool wasPressedThisFrame => Input.GetKeyDown(_key);
    }

    public class Keyboard
    {
        /// <summary>
        /// This stub always gives a keyboard, whereas in the Input System current is null when no
        /// keyboard is connected.
        /// </summary>
        public static Keyboard current { get; } = new Keyboard();

        public KeyControl bKey => new KeyControl(KeyCode.B);
        public KeyControl cKey => new KeyControl(KeyCode.C);
        public KeyControl fKey => new KeyControl(KeyCode.F);
        public KeyControl oKey => new KeyControl(KeyCode.O);
        public KeyControl pKey => new KeyControl(KeyCode.P);
        public KeyControl rKey => new KeyControl(KeyCode.R);
        public KeyControl numpad1Key => new KeyControl(KeyCode.Keypad1);
        public KeyControl numpad2Key => new KeyControl(KeyCode.Keypad2);
        public KeyControl numpad3Key => new KeyControl(KeyCode.Keypad3);
        public KeyControl numpad4Key => new KeyControl(KeyCode.Keypad4);
        public KeyControl numpad5Key => new KeyControl(KeyCode.Keypad5);
        public KeyControl numpad6Key => new KeyControl(KeyCode.Keypad6);
        public KeyControl numpad7Key => new KeyControl(KeyCode.Keypad7);
    }
}

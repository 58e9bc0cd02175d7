namespace RewiredConsts {
    /// <summary>
    /// **********************************************************************
    /// This file was generated from the Rewired Input Manager Editor.
    /// Use the Rewired Input Manager to modify your controls.
    /// DO NOT MODIFY THIS FILE DIRECTLY.
    /// **********************************************************************
    /// </summary>
    public static class Layout {
        /// <summary>
        /// Each controller type has only a Default layout, id 0; ids are unique only within their
        /// own controller type.
        /// </summary>
        public static class CustomController {
            public const int Default = 0;
        }
        public static class Joystick {
            public const int Default = 0;
        }
        public static class Keyboard {
            public const int Default = 0;
        }
        public static class Mouse {
            public const int Default = 0;
        }
    }
}

namespace RewiredConsts {
    /// <summary>
    /// **********************************************************************
    /// This file was generated from the Rewired Input Manager Editor.
    /// Use the Rewired Input Manager to modify your controls.
    /// DO NOT MODIFY THIS FILE DIRECTLY.
    /// **********************************************************************
    /// </summary>
    public static class Action {
        /// <summary>
        /// Category: Default
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "Look Horizontal")]
        public const int LookHorizontal = 1;
        /// <summary>
        /// Category: Default
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "Look Vertical")]
        public const int LookVertical = 0;
        /// <summary>
        /// Category: Default
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "Move")]
        public const int MoveX = 3;
        /// <summary>
        /// Category: Default
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "Move")]
        public const int MoveZ = 4;
        /// <summary>
        /// Category: Default
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "Jump")]
        public const int Jump = 5;
        /// <summary>
        /// Category: Default
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "Sprint")]
        public const int Sprint = 6;
        /// <summary>
        /// Category: Default
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "Use")]
        public const int Use = 7;
        /// <summary>
        /// Category: Default
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "Zoom")]
        public const int Zoom = 8;
        /// <summary>
        /// Category: Default
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "Crouch")]
        public const int Crouch = 9;
        /// <summary>
        /// Category: Default
        /// </summary>
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Default", friendlyName = "Drop")]
        public const int Drop = 10;
    }
}

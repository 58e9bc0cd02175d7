namespace RewiredConsts {
    /// <summary>
    /// **********************************************************************
    /// This file was generated from the Rewired Input Manager Editor.
    /// Use the Rewired Input Manager to modify your controls.
    /// DO NOT MODIFY THIS FILE DIRECTLY.
    /// **********************************************************************
    /// </summary>
    public static class Player {
        /// <summary>
        /// Name: System
        /// ID: 9999999
        /// </summary>
        [Rewired.Dev.PlayerIdFieldInfo(friendlyName = "System")]
        public const int System = 9999999;
        /// <summary>
        /// Name: Player0
        /// ID: 0
        /// </summary>
        [Rewired.Dev.PlayerIdFieldInfo(friendlyName = "Player0")]
        public const int Player0 = 0;
    }
}

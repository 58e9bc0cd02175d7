namespace RewiredConsts {
    /// <summary>
    /// **********************************************************************
    /// This file was generated from the Rewired Input Manager Editor.
    /// Use the Rewired Input Manager to modify your controls.
    /// DO NOT MODIFY THIS FILE DIRECTLY.
    /// **********************************************************************
    /// </summary>
    public static class Category {
        /// <summary>
        /// The single action category; Action entries belong to it.
        /// </summary>
        public const int Default = 0;
    }
}

namespace ZenveFen
{
    /// <summary>
    /// How the keyboard hook sends a committed word to the application in front.
    /// </summary>
    public enum TextInjectionMode
    {
        /// <summary>
        /// The word's Anu 7 characters moved into the U+F0xx private-use range, which the legacy
        /// font shows in Photoshop, sent through SendInput.
        /// </summary>
        PuaSendInput
    }
}

namespace GoogleMobileAds.Api {
    /// <summary>
    /// The AdPosition enumeration value specifies the placement of an banner ad on screen.
    /// </summary>
    public enum AdPosition {
        /// <summary>
        /// The banner is anchored to the top edge of the screen, horizontally centered.
        /// </summary>
        Top,

        /// <summary>
        /// The banner is anchored to the bottom edge of the screen, horizontally centered.
        /// </summary>
        Bottom,

        /// <summary>
        /// The banner is anchored to the top-left corner of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// The banner is anchored to the top-right corner of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// The banner is anchored to the bottom-left corner of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// The banner is anchored to the bottom-right corner of the screen.
        /// </summary>
        BottomRight,
    }
}

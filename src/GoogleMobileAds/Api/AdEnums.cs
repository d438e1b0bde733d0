namespace GoogleMobileAds.Api
{
    /// <summary>Indicates the ad position if enabled.</summary>
    ///
    public enum AdPosition
    {
        /// <summary>Indicates that the view must be placed at the top of the screen.</summary>
        Top = 0,

        /// <summary>Indicates that the view must be placed at the bottom of the screen.</summary>
        Bottom = 1,

        /// <summary>
        ///   Indicates that the view must be placed at the top left corner of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        ///   Indicates that the view must be placed at the top right corner of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        ///   Indicates that the view must be placed at the bottom left corner of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        ///   Indicates that the view must be placed at the bottom right corner of thescreen.
        /// </summary>
        BottomRight = 5,
    }

    /// <summary>Ad gender used when targeting ads and placing mediation requests.</summary>
    ///
    public enum Gender
    {
        /// <summary>Indicates an unknown gender value. This sets the default value.</summary>
        Unknown = 0,

        /// <summary>Indicates a male gender to associate with an ad request.</summary>
        Male = 1,

        /// <summary>Indicates a female gender to associate with an ad request.</summary>
        Female = 2,
    }
}

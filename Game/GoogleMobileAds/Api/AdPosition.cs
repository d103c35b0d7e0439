namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum representing the position of an ad on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Ad will be displayed at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Ad will be displayed at the bottom of the screen.
        /// </summary>
        Bottom
    }
}

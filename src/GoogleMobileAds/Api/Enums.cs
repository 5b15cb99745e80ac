namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The gender option used for setting the gender to be passed to the Ad Request.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }

    /// <summary>
    /// Specifies the position of a banner ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top and Bottom span the screen edge; the other values place the banner in a corner.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}

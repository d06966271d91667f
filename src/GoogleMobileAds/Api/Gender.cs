namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Constants for specifying the gender of the user for network targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender is unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Gender is male.
        /// </summary>
        Male,

        /// <summary>
        /// Gender is female.
        /// </summary>
        Female,
    }
}

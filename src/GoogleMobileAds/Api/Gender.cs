namespace GoogleMobileAds.Api
{
    // Gender values to be used with AdRequest.Builder.SetGender()
    public enum Gender
    {
        /// <summary>
        /// Unknown is the first member, so it is the default value.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}

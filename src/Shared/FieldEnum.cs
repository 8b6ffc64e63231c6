namespace Shared
{
    /// <summary>
    /// The tblInfo column DatabaseHelperClass.UpdateInfo writes.
    /// </summary>
    public enum FieldEnum
    {
        Sound = 0,
        Music = 1,
        TotalCoin = 2,
        Review = 3,
        Launch = 4,
        Language = 5,
        EnableAds = 6
    }
}

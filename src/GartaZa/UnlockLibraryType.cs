namespace GartaZa
{
    /// <summary>
    /// Which image library a level's album picture is taken from.
    /// </summary>
    public enum UnlockLibraryType
    {
        Free = 0,
        Advertising = 1,
        Special = 2,
        VIP = 3
    }
}

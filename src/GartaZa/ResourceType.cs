namespace GartaZa
{
    /// <summary>
    /// Resource item ids.
    /// </summary>
    public static class ResourceType
    {
        public const int Gold = 101;
    }
}

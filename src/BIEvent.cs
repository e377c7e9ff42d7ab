/// <summary>
/// Holds event-name strings. The first block are standard names whose values match their
/// identifiers in lower case; the last two are custom, and their values differ from the
/// identifiers.
/// </summary>
public static class BIEvent
{
    // Standard events
    public const string APP_INSTALL = "app_install";
    public const string APP_START = "app_start";
    public const string APP_END = "app_end";
    public const string APP_VIEW = "app_view";
    public const string APP_CRASH = "app_crash";
    
    public const string AD_REQUEST = "ad_request";
    public const string AD_INVENTORY = "ad_inventory";
    public const string AD_IMP = "ad_imp";
    public const string AD_CLICK = "ad_click";

    public const string PURCHASE = "purchase";
    
    // Custom events
    public const string PAGE_VIEW = "page_view_customize";
    public const string AB_CONFIG = "config";
}

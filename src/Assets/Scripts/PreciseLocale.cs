/// <summary>
/// Static facade for region, language and currency queries. Each public method forwards to a
/// PlatformBridge implementation, which the platform property creates on first use and caches in
/// _platform. The property always builds PreciseLocaleAndroid, and every method of that class
/// returns null. EditorBridge returns fixed US English values.
/// </summary>
public class PreciseLocale
{
    public static string GetRegion()
    {
        return platform.GetRegion();
    }

    public static string GetLanguageID()
    {
        return platform.GetLanguageID();
    }

    public static string GetLanguage()
    {
        return platform.GetLanguage();
    }

    public static string GetCurrencyCode()
    {
        return platform.GetCurrencyCode() ;
    }

    public static string GetCurrencySymbol()
    {
        return platform.GetCurrencySymbol();
    }

    /// <summary>
    /// Lazy getter: after the first call sets _platform, every later call reuses that same
    /// instance.
    /// </summary>
    static PlatformBridge platform
    {
        get
        {
            if (_platform == null)
            {
                _platform = new PreciseLocaleAndroid();
            }
            return _platform;
        }
    }

    /// <summary>
    /// Answers every query with constant en_US and USD values, with no platform lookup.
    /// </summary>
    class EditorBridge : PlatformBridge
    {
        public string GetRegion()
        {
            return "US";
        }

        public string GetLanguage()
        {
            return "en";
        }

        public string GetLanguageID()
        {
            return "en_US";
        }

        public string GetCurrencyCode()
        {
            return "USD";
        }

        public string GetCurrencySymbol()
        {
            return "$";
        }
    }

    class PreciseLocaleAndroid : PlatformBridge
    {
        public string GetRegion()
        {
            return null;
        }

        public string GetLanguage()
        {
            return null;
        }

        public string GetLanguageID()
        {
            return null;
        }

        public string GetCurrencyCode()
        {
            return null;
        }

        public string GetCurrencySymbol()
        {
            return null;
        }
    }

    interface PlatformBridge
    {
        string GetRegion();

        string GetLanguage();

        string GetLanguageID();

        string GetCurrencyCode();

        string GetCurrencySymbol();
    }

    private static PlatformBridge _platform;
}

/// <summary>
/// Turns the game's screen, category and action enums into fixed strings and passes them to
/// GoogleAnalyticsHelper.Instance as page or event logs. A lazily created static instance is the
/// shared entry point. The TrackEvent overloads all call the six-argument form, which looks up all
/// three names and logs only when both the category and the action resolve; an unresolved page is
/// sent as an empty string. TrackPageview looks up the page path, appends an optional suffix, and
/// logs only when the path resolves.
/// </summary>
public class GoogleAnalytics
{

    /// <summary>
    /// Holds the shared object for Instance; stays null until Instance is first read.
    /// </summary>
    private static GoogleAnalytics instance;

    public GoogleAnalytics()
    {
    }

    /// <summary>
    /// Creates the object on the first read and returns that same object on every later read.
    /// </summary>
    public static GoogleAnalytics Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GoogleAnalytics();
            }
            return instance;
        }
    }

    /// <summary>
    /// Screens used for both pageviews and events. GetGAPageviewName maps each to a path such as
    /// "/Shop". tutorial has no case there, so it resolves to null.
    /// </summary>
    public enum eGAPageview
    {
        mainMenu,
        shop,
        ingameShop,
        ingame,
        pause,
        iapScreen,
        endGame,
        playhavenMoreGames,
        gameCenter,
        mysterybox,
        tutorial
    }

    /// <summary>
    /// Each member maps to a capitalised name in GetGAEventCategoryName, for example iap to "IAP".
    /// </summary>
    public enum eGAEventCategories
    {  
        mainmenu,
        shop,
        ingame,
        pause,
        iap,
        user
    }

    /// <summary>
    /// Each member maps to a fixed string in GetGAEventActionName. Several strings differ from the
    /// member name, for example shop_buyUpgrade becomes "shop_buy_upgrade".
    /// </summary>
    public enum eGAEventActions
    {
        mainmenu_playButton,
        mainmenu_musicOn,
        mainmenu_musicOff,
        mainmenu_voiceOn,
        mainmenu_voiceOff,
        mainmenu_moregames,
        mainmenu_gamecenter,
        mainmenu_resetprogress,
        shop_buyUpgrade,
        shop_mainmenuButton,
        shop_iapScreen,
        shop_play,
        shop_continue,
        ingame_pause,
        ingame_jetpack,
        ingame_surf,
        ingame_wingsuit,
        ingame_tap_perfect,
        ingame_tap_good,
        ingame_tap_bad,
        ingame_maxspeed,
        ingame_maxheight,
        ingame_distance,
        ingame_coin,
        pause_mainmenu,
        pause_continue,
        pause_shop,
        iap_bought_coin,
        user_ispaid,
        user_resetcounter
    }

    public void TrackEvent(eGAPageview page, eGAEventCategories category, eGAEventActions action)
    {
        // Defaults are an empty label, a value of 1 and nonInteraction false.
        TrackEvent(page, category, action, string.Empty, 1, false);
    }

    public void TrackEvent(eGAPageview page, eGAEventCategories category, eGAEventActions action, string label)
    {
        // Same defaults as the shortest overload, but with the caller's label.
        TrackEvent(page, category, action, label, 1, false);
    }

    public void TrackEvent(eGAPageview page, eGAEventCategories category, eGAEventActions action, string label, int value)
    {
        // Only nonInteraction takes a default here (false).
        TrackEvent(page, category, action, label, value, false);
    }

    public void TrackEvent(eGAPageview page, eGAEventCategories category, eGAEventActions action, string label, int value, bool nonInteraction)
    {
        // A page with no mapping, such as tutorial, yields null here. That does not stop the event
        // from being logged.
        string pagename = GetGAPageviewName(page);
        string categoryname = GetGAEventCategoryName(category);
        string actionname = GetGAEventActionName(action);

        // Both names must resolve, or nothing is logged. This guards against values outside the
        // enums, because each lookup's default case returns null.
        if (categoryname != null && actionname != null)
        {
            // A null page becomes an empty string. The label and value go to the helper unchanged,
            // so a null label from the caller is passed through.
            GoogleAnalyticsHelper.Instance.LogEvent(pagename != null ? pagename : string.Empty, categoryname, actionname, label, value);
        }
    }

    public void TrackPageview(eGAPageview pageview)
    {
        // An empty suffix leaves the base path as it is, so the call logs just the path, for
        // example "/Pause".
        TrackPageview(pageview, string.Empty);
    }

    /// <summary>
    /// The suffix is appended directly, with no separator. For example, shop with "/Upgrades" logs
    /// "/Shop/Upgrades", and shop with "Upgrades" logs "/ShopUpgrades".
    /// </summary>
    public void TrackPageview(eGAPageview pageview, string subPage)
    {
        string pagename = GetGAPageviewName(pageview);

        // A null subPage is skipped, so the base path is logged unchanged.
        if (pagename != null && subPage != null)
        {
            pagename += subPage;
        }
        // If the page did not resolve, as with tutorial, no pageview is logged.
        if (pagename != null)
            GoogleAnalyticsHelper.Instance.LogPage(pagename);
    }

    private string GetGAPageviewName(eGAPageview pageview)
    {
        // Paths start with a slash so they read as page URLs. The default case also catches
        // integers cast to the enum that have no named member.
        switch (pageview)
        {
            case eGAPageview.mainMenu:
                return "/Mainmenu";
            case eGAPageview.shop:
                return "/Shop";
            case eGAPageview.ingameShop:
                return "/IngameShop";
            case eGAPageview.ingame:
                return "/Ingame";
            case eGAPageview.pause:
                return "/Pause";
            case eGAPageview.iapScreen:
                return "/IAPScreen";
            case eGAPageview.endGame:
                return "/EndGame";
            case eGAPageview.playhavenMoreGames:
                return "/PlayhavenMoreGames";
            case eGAPageview.gameCenter:
                return "/GameCenter";
            case eGAPageview.mysterybox:
                return "/MysteryBox";
            // Returning null here makes both callers skip the page: TrackPageview does not log,
            // and TrackEvent sends an empty page.
            default:
                return null;
        }
    }

    private string GetGAEventCategoryName(eGAEventCategories cat)
    {

        // Every named category has a case, so null comes only from an unnamed value cast to the
        // enum.
        switch (cat)
        {
            case eGAEventCategories.mainmenu:
                return "Mainmenu";
            case eGAEventCategories.shop:
                return "Shop";
            case eGAEventCategories.ingame:
                return "Ingame";
            case eGAEventCategories.pause:
                return "Pause";
            case eGAEventCategories.iap:
                return "IAP";
            case eGAEventCategories.user:
                return "User";
            default:
                return null;
        }
    }

    private string GetGAEventActionName(eGAEventActions action)
    {
        // Every named action has a case, so null, which stops the event in TrackEvent, comes only
        // from an unnamed value cast to the enum.
        switch(action)
        {
            case eGAEventActions.mainmenu_playButton:
                return "mainmenu_play_game";
            case eGAEventActions.mainmenu_musicOn:
                return "mainmenu_music_on";
            case eGAEventActions.mainmenu_musicOff:
                return "mainmenu_music_off";
            case eGAEventActions.mainmenu_voiceOn:
                return "mainmenu_voice_on";
            case eGAEventActions.mainmenu_voiceOff:
                return "mainmenu_voice_off";
            case eGAEventActions.mainmenu_moregames:
                return "mainmenu_open_moregames";
            case eGAEventActions.mainmenu_gamecenter:
                return "mainmenu_open_gamecenter";
            case eGAEventActions.mainmenu_resetprogress:
                return "mainmenu_resetprogress";
            case eGAEventActions.shop_buyUpgrade:
                return "shop_buy_upgrade";
            case eGAEventActions.shop_mainmenuButton:
                return "shop_open_mainmenu";
            case eGAEventActions.shop_iapScreen:
                return "shop_open_iapscreen";
            case eGAEventActions.shop_play:
                return "shop_play_game";
            case eGAEventActions.shop_continue:
                return "shop_continue_game";
            case eGAEventActions.ingame_pause:
                return "ingame_open_pause";
            case eGAEventActions.ingame_jetpack:
                return "ingame_use_jetpack";
            case eGAEventActions.ingame_surf:
                return "ingame_use_surf";
            case eGAEventActions.ingame_wingsuit:
                return "ingame_use_wingsuit";
            case eGAEventActions.ingame_tap_perfect:
                return "ingame_tap_perfect";
            case eGAEventActions.ingame_tap_good:
                return "ingame_tap_good";
            case eGAEventActions.ingame_tap_bad:
                return "ingame_tap_bad";
            case eGAEventActions.ingame_maxspeed:
                return "ingame_result_maxspeed";
            case eGAEventActions.ingame_maxheight:
                return "ingame_result_maxheight";
            case eGAEventActions.ingame_distance:
                return "ingame_result_distance";
            case eGAEventActions.ingame_coin:
                return "ingame_result_coin";
            case eGAEventActions.pause_mainmenu:
                return "pause_open_mainmenu";
            case eGAEventActions.pause_continue:
                return "pause_continue_game";
            case eGAEventActions.pause_shop:
                return "pause_open_shop";
            case eGAEventActions.iap_bought_coin:
                return "iap_bought_coin";
            case eGAEventActions.user_ispaid:
                return "user_ispaid";
            case eGAEventActions.user_resetcounter:
                return "user_resetcounter";
            default:
                return null;
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class GoogleAnalyticsHelper
{
    string accountid;
    string domain;
    /// <summary>
    /// Created eagerly and returned by Instance. The constructor is public, so other instances can
    /// exist, each with its own settings.
    /// </summary>
    static readonly GoogleAnalyticsHelper instance = new GoogleAnalyticsHelper();

    public GoogleAnalyticsHelper() { }

    public static GoogleAnalyticsHelper Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Stores the two values LogEvent reads. An empty domain leaves logging switched off.
    /// </summary>
    public void Settings(string accountid, string domain)
    {
        this.domain = domain;
        this.accountid = accountid;
    }

    public void LogPage(string page)
    {
        LogEvent(page, string.Empty, string.Empty, string.Empty, 0);
    }

    /// <summary>
    /// page, category, action and opt_label must not be null, because their Length is read. An
    /// empty page falls back to the loaded scene name.
    /// </summary>
    public void LogEvent(string page, string category, string action, string opt_label, int opt_value)
    {
        if (string.IsNullOrEmpty(domain))
        {
            Debug.Log("GoogleAnalytics settings not set!");
            return;
        }

        // The int Random.Range excludes its max, so cookie1 has eight digits (10000000 to
        // 99999998) and cookie2 falls in 1000000000 to 1999999999.
        long cookie1 = UnityEngine.Random.Range(10000000, 99999999);
        long cookie2 = UnityEngine.Random.Range(1000000000, 2000000000);
        long epochTime = GetEpochTime();

        // These are percent-encoded '=' and '|' for use inside the utmcc value. The '+' is escaped
        // again when it is added.
        string equalsSign = "%3D";
        string pipe = "%7C";
        string spacebar = "+";

        // The __utma value is cookie1 and cookie2, then the same epoch time three times, all
        // dot-separated, followed by "2" and the escaped ";" and "+".
        string cookieNumbers = cookie1 + "."
                              + cookie2 + "."
                              + epochTime + "."
                              + epochTime + "."
                              + epochTime + ".";

        cookieNumbers += "2" + UnityEngine.WWW.EscapeURL(";") + UnityEngine.WWW.EscapeURL(spacebar);



        // The utmz campaign fields are already percent-encoded, so they are concatenated without
        // escaping again.
        string enconded_string_first = "utmcsr" + equalsSign + "(direct)" + pipe
                        + "utmccn" + equalsSign + "(direct)" + pipe
                        + "utmcmd" + equalsSign + "(none)" + UnityEngine.WWW.EscapeURL(";");

        string cookieZ = cookie1 + "."
                              + epochTime + ".2.2."
                              + enconded_string_first;

        if (page.Length == 0)
        {
            page = UnityEngine.Application.loadedLevelName;
        }

        //build post data
        Dictionary<string, string> post = new Dictionary<string, string>();
        // Dictionary.Add throws on a duplicate key, so each parameter name may be added only once.
        post.Add("utmwv", "4.6.5");
        post.Add("utmn", cookie2.ToString());
        post.Add("utmhn", UnityEngine.WWW.EscapeURL(domain));
        post.Add("utmcs", "ISO-8859-1");
        post.Add("utmsr", Screen.currentResolution.width.ToString() + "x" + Screen.currentResolution.height.ToString());
        post.Add("utmsc", "24-bit");
        post.Add("utmul", "nl");
        post.Add("utmje", "0");
        post.Add("utmfl", "-");
        post.Add("utmdt", WWW.EscapeURL(page));
        post.Add("utmhid", cookie2.ToString());
        post.Add("utmr", "-");
        post.Add("utmp", WWW.EscapeURL(page));
        post.Add("utmac", accountid);
        post.Add("utmcc", "__utma" + equalsSign + cookieNumbers + "__utmz" + equalsSign + cookieZ);

        // The event block is sent only when both category and action are non-empty. For example,
        // "ui"/"tap" with no label gives "5(ui*tap)", and label "x" with value 3 gives
        // "5(ui*tap*x)(3)". opt_value is included only when a label is given.
        if (category.Length > 0 && action.Length > 0)
        {
            string __utme = "5(" + category + "*" + action;
            if (opt_label.Length > 0)
            {
                __utme += "*" + opt_label + ")(" + opt_value.ToString() + ")";
            }
            else {
                __utme += ")";
            }
            post.Add("utme", WWW.EscapeURL(__utme));
            post.Add("utmt", "event");
        }

        ArrayList collection = new ArrayList();
        foreach (KeyValuePair<string, string> kvp in post)
        {
            collection.Add(kvp.Key + "=" + kvp.Value);
        }

        // Each key=value pair is joined with '&' onto the pixel URL as a GET query.
        string postdata = "http://www.google-analytics.com/__utm.gif?" + string.Join("&", (string[])collection.ToArray(typeof(string)));

        // Constructing WWW starts the request. The response is not read here.
        WWW itemRequest = new WWW(postdata);
    }

    /// <summary>
    /// Returns whole seconds between 1970-01-01 and the local DateTime.Now.
    /// </summary>
    private long GetEpochTime()
    {
        DateTime dt = DateTime.Now;
        DateTime epochStartDt = new DateTime(1970, 1, 1);
        TimeSpan ts = dt.Subtract(epochStartDt);

        // Milliseconds are dropped. For example, a span of 1 day 2 h 3 min 4 s gives
        // ((24+2)*60+3)*60+4 = 93784.
        long epochTime = (((ts.Days * 24 + ts.Hours) * 60 + ts.Minutes) * 60 + ts.Seconds);  //second
        return epochTime;
    }
}

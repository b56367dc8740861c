// Stand-in for the CustomUrlSchemeAndroid plugin: the custom-scheme link (e.g. atlas://<share code>) the app was
// launched with. The host sets launchedUrl from its command line. GetLaunchedUrlHost hands the link's host part
// (the encoded shared view, case kept) to the app once, as the plugin clears the launch intent's data once read;
// with no link it gives an empty string.
public static class CustomUrlSchemeAndroid
{
    public static string launchedUrl;

    public static string GetLaunchedUrlHost()
    {
        string url = launchedUrl;
        launchedUrl = null;
        if (string.IsNullOrEmpty(url)) return string.Empty;
        int start = url.IndexOf("://");
        start = start < 0 ? 0 : start + 3;
        int end = url.IndexOfAny(new[] { '/', '?', '#' }, start);
        if (end < 0) end = url.Length;
        return url.Substring(start, end - start);
    }
}

// Stand-in for the AssetStoreAnalytics plugin (the app's usage analytics service, not rebuilt):
// it sends nothing and records each hit in Hits, so that tests and the host can see what was counted.
using System.Collections.Generic;

public static class AssetStoreAnalytics
{
    public static string appVersion = "1.0";
    public static AnalyticsQueue queue = new AnalyticsQueue();
}

public class AnalyticsQueue
{
    public readonly List<string> Hits = new List<string>();

    public void queueAtlasToolHit(string tool) { Hits.Add("tool " + tool); }
    public void queueMajorSectionHit(string section, bool value) { Hits.Add("section " + section); }
    public void queueMuscleActionSelectHit(object actionId) { Hits.Add("muscle action " + actionId); }
    public void queueViewCreation(int count) { Hits.Add("view created " + count); }
    public void queueViewDeletion(int count) { Hits.Add("view deleted " + count); }
}

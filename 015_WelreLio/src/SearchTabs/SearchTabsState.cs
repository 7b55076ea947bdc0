/*
 * Converts a BrainTabsState into search tab state. The constructor copies the window-level fields
 * and turns each source tab into a SearchTabState in SearchTabs. The inherited Tabs list is closed
 * off: reading it throws InvalidOperationException and setting it does nothing, so SearchTabs is
 * the tab list this type exposes.
 */
using System.Diagnostics.CodeAnalysis;

namespace WelreLio.SearchTabs;

[SuppressMessage("ReSharper", "InconsistentNaming")]
public class SearchTabsState : BrainTabsState
{
    public override List<BrainTabState> Tabs {     
        get => throw new InvalidOperationException(Decrypt("×ëóËëÇÙÑÈâ¨¢²þ\u008B\u0083\u0087Úcy`{wFMQV$h;9}2\n\u001E\u0010äÐçûøÌÝâÌÞ²¨ú", ""));     
        set
        {}
    }

    public List<SearchTabState> SearchTabs
    {
        get;
        set;
    }

    private static string Decrypt(string data, string key)
    {
        // Keys shorter than four chars return data unchanged. Otherwise each char is XORed with
        // (sum of the first four key chars + i*7) % 255.
        if (key.Length < 4) return data;
        char chKey = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chData = data.ToCharArray();
        for (int i = 0; i < chData.Length; i++)
        {
            chData[i] = (char)(chData[i] ^ (chKey + i * 7) % 255);
        }

        return new string(chData);
    }

    public SearchTabsState(BrainTabsState source)
    {
        WindowBounds = source.WindowBounds;
        WindowState = source.WindowState;
        SelectedTabIndex = source.SelectedTabIndex;
        FormatVersion = source.FormatVersion;
        Tabs = null;
        IsMaximized = source.IsMaximized;
        ZoomLevel = source.ZoomLevel;
        LastActiveTime = source.LastActiveTime;
        SearchTabs = new List<SearchTabState>();
        // Tab order is kept, so SearchTabs[i] is built from source.Tabs[i].
        foreach (BrainTabState result in source.Tabs)
        {
            SearchTabs.Add(new SearchTabState(result));
        }
    }
}

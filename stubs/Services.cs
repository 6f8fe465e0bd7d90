// Plain stand-ins of the outside services: the ad SDK (GBNHZshow, GBNHZinit), analytics (LANRIDORFlurry), the cloud sheets (LANRIDORCloud).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>Ads: no ad network here, prints the placement asked for.</summary>
public class GBNHZshow
{
    public static GBNHZshow Instance { get; } = new GBNHZshow();
    public void Show(string placement) => Engine.Print("ad: " + placement);
}

/// <summary>Ads start-up: answers each listener false (ads did not load) on the next frame, unless removed meanwhile.</summary>
public static class GBNHZinit
{
    static readonly List<Action<bool>> listeners = new List<Action<bool>>();
    public static void AddOnLoadListener(Action<bool> listener)
    {
        listeners.Add(listener);
        Engine.Later(() => { if (listeners.Remove(listener)) listener(false); });
    }
    public static void RemoveOnLoadListener(Action<bool> listener) => listeners.Remove(listener);
}

/// <summary>Analytics: prints each event.</summary>
public class LANRIDORFlurry
{
    public static LANRIDORFlurry Instance { get; } = new LANRIDORFlurry();
    public void pSetEventStr(string ev) => Engine.Print("analytics: " + ev);
}

/// <summary>Cloud sheets: no cloud to reach; the books' local copies are CSV files under StreamingAssets.</summary>
public static class LANRIDORCloud
{
    public static void FetchBook(string bookId, Action<string, bool> onLoad) => Engine.Later(() => onLoad(bookId, false));

    /// <summary>StreamingAssets/bookId/sheet.csv: a header row naming T's public fields, then one T a row; null without the file.</summary>
    public static T[] ReadSheet<T>(string bookId, string sheet)
    {
        string file = Path.Combine(Application.streamingAssetsPath, bookId, sheet + ".csv");
        if (!File.Exists(file)) return null;
        string[] lines = File.ReadAllLines(file);
        var rows = new List<T>();
        if (lines.Length == 0) return rows.ToArray();
        string[] head = lines[0].Split(',');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0) continue;
            string[] cells = lines[i].Split(',');
            object row = Activator.CreateInstance<T>();
            for (int j = 0; j < head.Length && j < cells.Length; j++)
            {
                FieldInfo f = typeof(T).GetField(head[j].Trim(), BindingFlags.Instance | BindingFlags.Public);
                if (f != null) f.SetValue(row, Convert.ChangeType(cells[j].Trim(), f.FieldType, CultureInfo.InvariantCulture));
            }
            rows.Add((T)row);
        }
        return rows.ToArray();
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Texts by key, read from strings.txt beside the game (a key=text line each) on first use.
/// </summary>
public static class XLocalization
{
    private static Dictionary<string, string> _texts;

    public static string Get(string key)
    {
        if (_texts == null)
            _texts = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "strings.txt"))
                .Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);
        return _texts[key];
    }
}

// Stand-in for NGUI's Localization: loads NGUI's CSV (header KEY,<language>...) and looks keys up.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    static List<string> mLanguages = new List<string>();
    static Dictionary<string, Dictionary<string, string>> mTexts = new Dictionary<string, Dictionary<string, string>>();

    // The chosen column; when it is not in the CSV the first language column is used.
    public static string language { get; set; }

    public static bool LoadCSV(byte[] bytes, bool merge)
    {
        if (!merge)
        {
            mLanguages.Clear();
            mTexts.Clear();
        }
        if (bytes == null)
        {
            Debug.LogWarning("Localization: no CSV data to load");
            return false;
        }
        List<List<string>> rows = ParseCSV(Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'));
        if (rows.Count == 0 || rows[0].Count < 2) return false;
        List<string> header = rows[0];
        for (int c = 1; c < header.Count; c++)
        {
            if (!mTexts.ContainsKey(header[c]))
            {
                mLanguages.Add(header[c]);
                mTexts[header[c]] = new Dictionary<string, string>();
            }
        }
        for (int r = 1; r < rows.Count; r++)
        {
            List<string> row = rows[r];
            if (row.Count == 0 || string.IsNullOrEmpty(row[0])) continue;
            for (int c = 1; c < header.Count && c < row.Count; c++) mTexts[header[c]][row[0]] = row[c];
        }
        return true;
    }

    public static string Get(string key)
    {
        Dictionary<string, string> texts;
        if (key == null || mLanguages.Count == 0) return key;
        if (language == null || !mTexts.TryGetValue(language, out texts)) texts = mTexts[mLanguages[0]];
        string val;
        return texts.TryGetValue(key, out val) && !string.IsNullOrEmpty(val) ? val : key;
    }

    // Splits CSV text into rows of fields: quoted fields may hold commas, newlines and "" escapes.
    static List<List<string>> ParseCSV(string text)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (quoted)
            {
                if (ch != '"') field.Append(ch);
                else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
                else quoted = false;
            }
            else if (ch == '"') quoted = true;
            else if (ch == ',')
            {
                row.Add(field.ToString());
                field.Clear();
            }
            else if (ch == '\n' || ch == '\r')
            {
                if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                row.Add(field.ToString());
                field.Clear();
                rows.Add(row);
                row = new List<string>();
            }
            else field.Append(ch);
        }
        if (field.Length > 0 || row.Count > 0)
        {
            row.Add(field.ToString());
            rows.Add(row);
        }
        rows.RemoveAll(r => r.Count == 1 && r[0].Length == 0);
        return rows;
    }
}

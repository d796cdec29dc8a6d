// Stand-in for the audio toolkit's AudioController: categories and items loaded from Resources/AudioController.csv, playback on the simulated clock.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioController : SingletonMonoBehaviour<AudioController>
{
    public static event Action<AudioCategory, string> StartAudioOfCategory;
    public static event Action<string, AudioCategory> EndAudioOfCategory;

    readonly List<AudioCategory> categories = new List<AudioCategory>();
    internal readonly List<AudioObject> playing = new List<AudioObject>();

    // Data lines: category,item,loop mode (header first).
    void Awake()
    {
        // Categories and items are read from a CSV in Resources here, whereas the toolkit's
        // controller takes them from the configuration set up on the controller itself.
        TextAsset data = Resources.Load<TextAsset>("AudioController");
        if (data == null)
        {
            Debug.LogError("AudioController: Resources/AudioController is missing");
            return;
        }
        string[] lines = data.text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] f = lines[i].Trim().Split(',');
            if (f.Length < 3)
            {
                continue;
            }
            AudioCategory category = _GetCategory(f[0]);
            if (category == null)
            {
                category = new AudioCategory { Name = f[0] };
                categories.Add(category);
            }
            AudioItem item = new AudioItem { Name = f[1], subItems = new[] { new AudioSubItem() } };
            item.Loop = (AudioItem.LoopMode)Enum.Parse(typeof(AudioItem.LoopMode), f[2]);
            AddToCategory(category, item);
        }
    }

    void Update()
    {
        foreach (AudioObject obj in playing.ToArray())
        {
            if (obj.Finished)
            {
                obj.Stop();
            }
        }
    }

    public AudioCategory _GetCategory(string name)
    {
        return categories.Find(c => c.Name == name);
    }

    public AudioItem _GetAudioItem(string id)
    {
        foreach (AudioCategory c in categories)
        {
            AudioItem item = Array.Find(c.AudioItems, it => it.Name == id);
            if (item != null)
            {
                return item;
            }
        }
        return null;
    }

    public static AudioCategory GetCategory(string name)
    {
        return Instance._GetCategory(name);
    }

    public static AudioItem GetAudioItem(string id)
    {
        return Instance._GetAudioItem(id);
    }

    public static void AddToCategory(AudioCategory category, AudioItem item)
    {
        item.category = category;
        AudioItem[] items = category.AudioItems;
        Array.Resize(ref items, items.Length + 1);
        items[items.Length - 1] = item;
        category.AudioItems = items;
    }

    // An unknown item or one whose first sub-item has no clip plays nothing.
    public static AudioObject Play(string id)
    {
        AudioController self = Instance;
        AudioItem item = self._GetAudioItem(id);
        if (item == null || item.subItems == null || item.subItems.Length == 0 || item.subItems[0].Clip == null)
        {
            Debug.LogWarning("AudioController: nothing to play for " + id);
            return null;
        }
        // Only a timed record is made here and no sound plays; the toolkit plays the clip through
        // an audio source.
        AudioObject obj = new AudioObject(self, item);
        self.playing.Add(obj);
        StartAudioOfCategory?.Invoke(item.category, id);
        return obj;
    }

    public static bool IsPlaying(string id)
    {
        return Instance.playing.Exists(o => o.audioID == id);
    }

    public static List<AudioObject> GetPlayingAudioObjectsInCategory(string name)
    {
        return Instance.playing.FindAll(o => o.category.Name == name);
    }

    public static void Stop(string id)
    {
        StopWhere(o => o.audioID == id);
    }

    public static void StopCategory(string name)
    {
        StopWhere(o => o.category.Name == name);
    }

    static void StopWhere(Predicate<AudioObject> match)
    {
        foreach (AudioObject obj in Instance.playing.FindAll(match))
        {
            if (obj.End())
            {
                EndAudioOfCategory?.Invoke(obj.audioID, obj.category);
            }
        }
    }
}

// Stand-in for the audio toolkit's data classes: AudioCategory, AudioItem, AudioSubItem.
using UnityEngine;

public class AudioCategory
{
    public string Name;
    public AudioItem[] AudioItems = new AudioItem[0];
    public float Volume { get; set; } = 1f;
}

public class AudioItem
{
    public enum LoopMode
    {
        DoNotLoop,
        LoopSubitem,
    }

    public string Name;
    public LoopMode Loop;
    public AudioSubItem[] subItems;

    public AudioCategory category { get; internal set; }
}

public class AudioSubItem
{
    public AudioClip Clip;
}

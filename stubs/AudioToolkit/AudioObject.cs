// Stand-in for the audio toolkit's AudioObject: one playing item, timed against Time.time and its clip length.
using System;
using UnityEngine;

public class AudioObject
{
    // Raised when the object ends by itself (clip over) or through its own Stop();
    // AudioController.EndAudioOfCategory is raised instead when the controller stops it, so each end is reported once.
    public static event Action<string, AudioCategory> EndAudioOfCategory;

    public readonly string audioID;
    public readonly AudioCategory category;
    public readonly AudioItem audioItem;
    public readonly float clipLength;
    float startTime;
    bool playing = true;
    readonly AudioController controller;

    internal AudioObject(AudioController controller, AudioItem item)
    {
        this.controller = controller;
        audioItem = item;
        audioID = item.Name;
        category = item.category;
        clipLength = item.subItems[0].Clip.length;
        startTime = Time.time;
    }

    // Seeks to a playback position in seconds.
    public float audioTime
    {
        set { startTime = Time.time - value; }
    }

    bool Looping
    {
        get { return audioItem.Loop != AudioItem.LoopMode.DoNotLoop; }
    }

    internal bool Finished
    {
        get { return !Looping && Time.time - startTime >= clipLength; }
    }

    public void Stop()
    {
        if (End())
        {
            EndAudioOfCategory?.Invoke(audioID, category);
        }
    }

    // Leaves the playing list before any handler runs, so handlers counting playing objects do not see it.
    internal bool End()
    {
        if (!playing)
        {
            return false;
        }
        playing = false;
        controller.playing.Remove(this);
        return true;
    }
}

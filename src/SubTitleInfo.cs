/*
 * Plain data holder pairing a subtitle string with an end time.
 */
using UnityEngine;

public class SubTitleInfo
{
    public string subTitle;
    public float EndTime;
}

/*
 * Like CutManager, but after each SetValue it resizes the image to its sprite's pixel size.
 */
using UnityEngine;

public class ItemcutManager : CutManager {

	public override void SetValue (StoryAction _action, string _imageName, CutState _cutState) {
		base.SetValue (_action, _imageName, _cutState);
		image.MakePixelPerfect ();
	}
}

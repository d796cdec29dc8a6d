// The Story scene as the scene file lays it out: three character slots, the dialogue box (under its
// object) with a two-slot gift layout and a three-slot layout, the cuts on the box's manager, hidden
// alarm and cuts, clips for the fades, and the party-entry cinematic as a prefab.
using UnityEngine;

public static partial class Scenes
{
	static partial void FinishStory(Story scene)
	{
		StoryManager sm = scene.storyManager;
		sm.popupManager.currentScene = scene;
		sm.characterPos = Trim(sm.characterPos, 3);
		sm.bgFIOAni.clip = new AnimationClip { name = "BgFIO", length = 0.6f };

		StoryBoxManager box = sm.storyboxManager;
		box.transform.parent = sm.storyBoxObj.transform;
		foreach (ChoiceLayout layout in box.choiceLayouts)
		{
			UnityEngine.Object.DestroyImmediate(layout.gameObject);
		}
		box.choiceLayouts = new ChoiceLayout[] { StoryChoices<Choice1Layout>(box, 2), StoryChoices<ChoiceLayout>(box, 3) };
		Choice1Layout gift = (Choice1Layout)box.choiceLayouts[0];
		gift.ChargeChoiceObj.transform.parent = gift.choiceObjs[0].transform;
		gift.ChargeChoiceObj.SetActive(false);
		box.btSkipObj.SetActive(false);
		sm.arrivalAlarm.alarmObj.SetActive(false);

		StoryCut<ItemcutManager>(sm.itemcutObj, box);
		StoryCut<MinicutManager>(sm.minicutObj, box);
		StoryCut<CutManager>(sm.datecutObj, box);
		StoryCut<CutManager>(sm.illustObj, box);

		sm.partyEnterObj.transform.parent = prefabs;
		sm.partyEnterObj.SetActive(true);
	}

	static T StoryChoices<T>(StoryBoxManager box, int slots) where T : ChoiceLayout
	{
		GameObject obj = Child(box, typeof(T).Name);
		obj.SetActive(false);
		T layout = obj.AddComponent<T>();
		layout.choiceObjs = new GameObject[slots];
		layout.choiceLabels = new UILabel[slots];
		for (int i = 0; i < slots; i++)
		{
			layout.choiceObjs[i] = Child(layout, "choice" + i);
			layout.choiceLabels[i] = Child(layout.choiceObjs[i].transform, "Label").AddComponent<UILabel>();
		}
		Wire(layout, 3);
		return layout;
	}

	static void StoryCut<T>(GameObject obj, StoryBoxManager box) where T : CutManager
	{
		obj.SetActive(false);
		T cut = obj.AddComponent<T>();
		cut.storyBoxManager = box;
		Wire(cut, 2);
		cut.ani.clip = new AnimationClip { name = obj.name, length = 0.5f };
	}
}

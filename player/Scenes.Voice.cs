// Scene-file parts of Skinship, Voice and Collection that the generic wiring can't know.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The first n wired elements, each set up by init; extras go, missing ones are made.</summary>
	static T[] Resize<T>(Component holder, T[] array, int n, string name, Action<T, int> init) where T : Component
	{
		T[] result = new T[n];
		for (int i = 0; i < Math.Max(n, array.Length); i++)
		{
			if (i >= n)
			{
				UnityEngine.Object.DestroyImmediate(array[i].gameObject);
				continue;
			}
			result[i] = i < array.Length ? array[i] : Add<T>(Child(holder, name + i));
			init(result[i], i);
		}
		return result;
	}

	static partial void FinishSkinship(Skinship scene)
	{
		// One balloon per SkinshipType (TOUCHHEAD..BIRDKISS).
		scene.btSkinshipLayout = Resize(scene, scene.btSkinshipLayout, 9, "btSkinshipLayout", (bt, i) => bt.type = (SkinshipType)(i + 1));
		// The action text is a TextFx label.
		UnityEngine.Object.DestroyImmediate(scene.labelAction.gameObject);
		scene.labelAction = Child(scene, "labelAction").AddComponent<TextFx.TextFxNGUI>();
	}

	static partial void FinishVoice(Voice scene)
	{
		Add<DV_VoiceSubTitle>(Child(scene, "subTitle"));
		VoiceBoxManager box = Add<VoiceBoxManager>(Child(scene, "box"));
		// boxViewObj by BoxState: the box (BOOK, SONG buttons) and the list view with its tabs.
		GameObject[] views = box.boxViewObj = Trim(box.boxViewObj, 2);
		VoiceViewTabManager tabs = box.voiceViewTabManager;
		tabs.transform.parent = views[(int)BoxState.VOICEVIEW].transform;
		// Lists by VoiceTabView (BOOK, SONG), hidden until their tab is chosen.
		tabs.voiceViewManagers = Resize(tabs, tabs.voiceViewManagers, 2, "voiceViewManagers", (list, i) =>
		{
			list.itemType = (ItemType)(i + 1);
			list.gameObject.SetActive(false);
			AsPrefab(list.itemDataObj);
		});
	}

	/// <summary>A prefab lives under the inactive holder, so only its clones run.</summary>
	static void AsPrefab(GameObject obj)
	{
		if (prefabs == null)
		{
			prefabs = new GameObject("Prefabs").transform;
			prefabs.gameObject.SetActive(false);
		}
		obj.transform.parent = prefabs;
		obj.SetActive(true);
	}

	static partial void FinishCollection(CollectionScene scene)
	{
		collectionViewLayout view = scene.viewLayout;
		// Cut buttons by CutSaveType 1..5, ending buttons by EndingType 1..3; NGUI buttons pass their layout.
		view.btCollectionImageLayouts = Resize(view, view.btCollectionImageLayouts, 5, "btCollectionImageLayouts", (bt, i) =>
		{
			bt.type = (CutSaveType)(i + 1);
			bt.button.onClick.Add(() => view.OnClickBtImage(bt));
		});
		view.btEndingStoryLayouts = Resize(view, view.btEndingStoryLayouts, 3, "btEndingStoryLayouts", (bt, i) =>
		{
			bt.endingType = (EndingType)(i + 1);
			bt.button.onClick.Add(() => view.OnClickBtEndingStory(bt));
		});
		// Character tabs BOY1..BOY4, then the fifth one, which takes touches only while its collider is on.
		for (int i = 1; i <= 5; i++)
		{
			collectionTabLayout tab = i < 5 ? Child(scene, "tab" + i).AddComponent<collectionTabLayout>() : scene.tabLayout_Boy5;
			tab.who = (CharacterList)i;
			tab.gameObject.AddComponent<UIButton>().onClick.Add(() =>
			{
				if (tab != scene.tabLayout_Boy5 || scene.tabLayout_Boy5.tabCollider.enabled)
				{
					scene.ChangeTab(tab);
				}
			});
		}
	}
}

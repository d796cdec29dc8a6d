// Stand-in for the Unity scene files, which are not in the project: builds each scene's objects and
// sets their inspector fields, as loading the scene would.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>GameObject fields that hold a popup or a prefab: the component the object carries.</summary>
	public static readonly Dictionary<string, Type> objectComponents = new Dictionary<string, Type>
	{
		{ "popupBuyLookChangeItem", typeof(PopupIsBuyLookChangeItem) },
		{ "popupCardGuidObj", typeof(PopupCardGuide) },
		{ "popupCardObj", typeof(PopupCard) },
		{ "popupChangeNameObj", typeof(PopupChangeName) },
		{ "popupChargeObj", typeof(PopupCharge) },
		{ "popupCuponRewardObj", typeof(PopupCuponReward) },
		{ "popupIsBuyPartyItem", typeof(PartyEnterPopup) },
		{ "popupIsBuySpecialItemObj", typeof(PopupIsBuySpecialDateItem) },
		{ "popupLeakMoneyObj", typeof(PopupLeakMoney) },
		{ "popupLevelUpMembership", typeof(PopupLevelUpMembership) },
		{ "popupPremiumCoinObj", typeof(PopupPremium) },
		{ "popupPremiumPajamaObj", typeof(PopupPremium) },
		{ "popupWarnObj", typeof(PopupWarn) },
		{ "popupResourceDownloadObj", typeof(PopupResourceDownload) },
		{ "popupAttendObj", typeof(PopupAttendManager) },
		{ "popupReviewObj", typeof(PopupReviewManager) },
		{ "popupSelect", typeof(PopupSelect) },
		{ "toastMessageObj", typeof(UIPanel) },
		{ "touchPrefab", typeof(TouchObjManager) },
		{ "lookChangeItemPrefab", typeof(LookChangeItem) },
		{ "pointPrefab", typeof(PointManager) },
		{ "partyEnterObj", typeof(PartyEnterManager) },
		{ "popupIsWatchVideoObj", typeof(PopupIsWatchVideo) },
		{ "moneyAniPrefab", typeof(MoneyAni) },
		{ "popupSkinshipDescriptionObj", typeof(PopupSkinshipDescription) },
		{ "popupIsBuyAudioItemObj", typeof(PopupIsBuyAudioItem) },
		{ "itemDataObj", typeof(ItemData) },
		{ "PopupIllust", typeof(PopupIllust) },
		{ "PopupSettingObj", typeof(BCLayer) },
	};

	/// <summary>Array fields get this many elements unless a builder says otherwise.</summary>
	public const int arrayLength = 6;

	static Transform prefabs;

	/// <summary>A scene root named after the scene, inactive until Activate.</summary>
	public static T Root<T>(string name) where T : Component
	{
		GameObject root = new GameObject(name);
		root.SetActive(false);
		return Add<T>(root);
	}

	public static T Add<T>(GameObject obj) where T : Component
	{
		T component = obj.AddComponent<T>();
		Wire(component, 0);
		return component;
	}

	public static GameObject Child(Component parent, string name)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent.transform;
		return obj;
	}

	/// <summary>Fills every empty public field the way the scene file would.</summary>
	public static void Wire(Component component, int depth)
	{
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object value = field.GetValue(component);
			if (value is UnityEngine.Object unityObject ? unityObject != null : value != null)
			{
				continue;
			}

			Type type = field.FieldType;
			if (type.IsArray && Makeable(type.GetElementType(), field.Name, depth))
			{
				Array array = Array.CreateInstance(type.GetElementType(), arrayLength);
				for (int i = 0; i < arrayLength; i++)
				{
					array.SetValue(Make(component, type.GetElementType(), field.Name + i, field.Name, depth), i);
				}
				field.SetValue(component, array);
			}
			else if (Makeable(type, field.Name, depth))
			{
				field.SetValue(component, Make(component, type, field.Name, field.Name, depth));
			}
		}
	}

	/// <summary>Keeps the first length wired elements of an array field; the extra objects go.</summary>
	public static T[] Trim<T>(T[] array, int length) where T : UnityEngine.Object
	{
		for (int i = length; i < array.Length; i++)
		{
			UnityEngine.Object.DestroyImmediate(array[i] is Component ? (array[i] as Component).gameObject : array[i]);
		}
		Array.Resize(ref array, length);
		return array;
	}

	static bool Makeable(Type type, string fieldName, int depth)
	{
		if (type == typeof(GameObject) || type == typeof(Transform))
		{
			return true;
		}
		if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
		{
			return false;
		}
		// Engine and NGUI parts always; the game's own parts a few levels deep.
		return type.Assembly == typeof(GameObject).Assembly || depth < 4;
	}

	static object Make(Component holder, Type type, string name, string fieldName, int depth)
	{
		if (type != typeof(GameObject) && type != typeof(Transform))
		{
			// A reference to an enclosing part (the scene, the manager) points at it.
			for (Transform t = holder.transform; t != null; t = t.parent)
			{
				Component found = t.gameObject.GetComponent(type);
				if (found != null)
				{
					return found;
				}
			}
			// A scene is never made inside another object.
			if (typeof(BCScene).IsAssignableFrom(type))
			{
				return null;
			}
		}

		Type carried;
		GameObject obj;
		if (type == typeof(GameObject) && objectComponents.TryGetValue(fieldName, out carried))
		{
			bool isPrefab = fieldName.Contains("Prefab") || fieldName == "toastMessageObj";
			obj = new GameObject(name);
			if (isPrefab)
			{
				// Prefabs live under an inactive holder, so they never run; clones do.
				if (prefabs == null)
				{
					prefabs = new GameObject("Prefabs").transform;
					prefabs.gameObject.SetActive(false);
				}
				obj.transform.parent = prefabs;
			}
			else
			{
				obj.transform.parent = holder.transform;
				obj.SetActive(false);
			}
			Wire(obj.AddComponent(carried), depth + 1);
			if (fieldName == "toastMessageObj")
			{
				Child(obj.transform, "Label").AddComponent<UILabel>();
			}
			return obj;
		}

		obj = Child(holder, name);
		if (type == typeof(GameObject))
		{
			return obj;
		}
		if (type == typeof(Transform))
		{
			return obj.transform;
		}
		Component made = obj.AddComponent(type);
		if (type.Assembly != typeof(GameObject).Assembly)
		{
			Wire(made, depth + 1);
		}
		return made;
	}

	/// <summary>Loads a scene: its objects are built inactive, wired, then activated as Unity does.</summary>
	public static GameObject Scene<T>(string name) where T : BCScene
	{
		T scene = Root<T>(name);
		Finish(scene);
		scene.gameObject.SetActive(true);
		return scene.gameObject;
	}

	/// <summary>What the generic wiring can't know (array sizes, enum fields, prefabs), per scene.</summary>
	static void Finish(BCScene scene)
	{
		if (scene is Main) FinishMain((Main)scene);
		if (scene is Story) FinishStory((Story)scene);
		if (scene is ChoiceScene) FinishChoice((ChoiceScene)scene);
		if (scene is RoomNight) FinishRoomNight((RoomNight)scene);
		if (scene is RoomDate) FinishRoomDate((RoomDate)scene);
		if (scene is RoomParty) FinishRoomParty((RoomParty)scene);
		if (scene is SelEnding) FinishSelEnding((SelEnding)scene);
		if (scene is Skinship) FinishSkinship((Skinship)scene);
		if (scene is Voice) FinishVoice((Voice)scene);
		if (scene is CollectionScene) FinishCollection((CollectionScene)scene);
	}

	static partial void FinishMain(Main scene);
	static partial void FinishStory(Story scene);
	static partial void FinishChoice(ChoiceScene scene);
	static partial void FinishRoomNight(RoomNight scene);
	static partial void FinishRoomDate(RoomDate scene);
	static partial void FinishRoomParty(RoomParty scene);
	static partial void FinishSelEnding(SelEnding scene);
	static partial void FinishSkinship(Skinship scene);
	static partial void FinishVoice(Voice scene);
	static partial void FinishCollection(CollectionScene scene);
	static partial void FinishBase(Base baseScript);

	/// <summary>Registers a builder for every scene the game loads by name.</summary>
	public static void RegisterAll()
	{
		SceneBuilders.Register("Main", () => Scene<Main>("Main"));
		SceneBuilders.Register("Story", () => Scene<Story>("Story"));
		SceneBuilders.Register("Choice", () => Scene<ChoiceScene>("Choice"));
		SceneBuilders.Register("RoomNight", () => Scene<RoomNight>("RoomNight"));
		SceneBuilders.Register("RoomDate", () => Scene<RoomDate>("RoomDate"));
		SceneBuilders.Register("RoomParty", () => Scene<RoomParty>("RoomParty"));
		SceneBuilders.Register("SelEnding", () => Scene<SelEnding>("SelEnding"));
		SceneBuilders.Register("Skinship", () => Scene<Skinship>("Skinship"));
		SceneBuilders.Register("Voice", () => Scene<Voice>("Voice"));
		SceneBuilders.Register("Collection", () => Scene<CollectionScene>("Collection"));
	}

	/// <summary>The Base scene: Base, BaseSingleton with its popup manager, the intro and the banner.</summary>
	public static Base BuildBase()
	{
		RegisterAll();
		Base baseScript = Root<Base>("Base");
		GameObject root = baseScript.gameObject;
		Add<Camera>(Child(baseScript, "Camera"));
		BaseSingleton baseSingleton = Add<BaseSingleton>(Child(baseScript, "BaseSingleton"));
		baseSingleton.baseScript = baseScript;
		Add<IntroManager>(Child(baseScript, "Intro"));
		Add<BaseIllustManager>(baseScript.illustObj);
		baseScript.illustObj.SetActive(false);
		Add<BaseBannerManager>(Child(baseScript, "Banner"));
		FinishBase(baseScript);

		// The game's server settings point at the stand-in servers; nothing reaches the network.
		StandInServers.RegisterAll(timeUrl, couponUrl, billingUrl, cdnUrl);
		baseSingleton.SERVER_TIMECHK_URL = timeUrl;
		root.SetActive(true);
		Singleton<Strings>.Instance.URL_ASSETBUNDLE = cdnUrl + "v" + Singleton<SaveData>.Instance.resourceDownloadVersion_Last + "/Android/";
		return baseScript;
	}

	public const string timeUrl = "http://time.standin.local/";
	public const string couponUrl = "http://coupon.standin.local/";
	/// <summary>PaymentWallManager's own billing address, answered in-process by the stand-in.</summary>
	public const string billingUrl = "https://billing.game-shop.example/";
	public const string cdnUrl = "http://cdn.standin.local/";
}

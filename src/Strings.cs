/*
 * Holds shared text values: sound clip names, in-app product ids, SNS share messages,
 * per-character music and name arrays, and data paths. Constants are read statically as Strings.X.
 * The instance members need Singleton<Strings>.Instance, whose first access finds or creates the
 * component and runs the field initializers. The share dictionaries and name arrays are properties
 * that call Localization.Get on every read, so they reflect the language active at that moment,
 * not the one active at creation.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Deriving from Singleton&lt;Strings&gt; means Instance finds a Strings component in the scene or
/// adds one to a new GameObject.
/// </summary>
public class Strings : Singleton<Strings>
{
	/// <summary>
	/// Compile-time constants, so callers read them without creating the singleton.
	/// </summary>
	public const string TWITTER_KEY 		= "YOUR_TWITTER_KEY";
	public const string TWITTER_SCREET_KEY 	= "YOUR_TWITTER_SECRET_KEY";
	
	/// <summary>
	/// Built once, when the component is created, from SaveData's resourceDownloadVersion_Last.
	/// Reading it may create the SaveData singleton, and a later change to that version does not
	/// update this string.
	/// </summary>
	public string URL_ASSETBUNDLE = string.Format("http://assets.example/SleepingDeliveryGlobal/v{0}/Android/", Singleton<SaveData>.Instance.resourceDownloadVersion_Last);
	
	/// <summary>
	/// Getter-only properties that return fixed text on each read and cannot be reassigned, unlike
	/// the public fields.
	/// </summary>
	public string REVIEW_LINK { get { return "https://www.taptap.com/app/73729";}}
	public string REVIE_LINK_BOTH { get { return "And: https://goo.gl/H285Tj ios: https://goo.gl/U5A2VW";}}
	
	/// <summary>
	/// Clip names passed to sound playback, as MoneyAni does with Sound_sliver and
	/// SettingSoundType.EFFECT.
	/// </summary>
	public const string Sound_button = "button";
	public const string Sound_popup = "popup";
	public const string Sound_loveup = "loveup";
	public const string Sound_alert = "alert";
	public const string Sound_sliver = "sliver";
	public const string Sound_change = "change";
	public const string Sound_letter_open = "letter_open";
	public const string Sound_se_mobile = "se_mobile";
	
	/// <summary>
	/// Background music clip names. Five of them are also listed in BoyBgm by character index.
	/// </summary>
	public const string Sound_bgm_main = "bgm_main";
	public const string Sound_bgm_char = "bgm_char";
	public const string Sound_bgm_story = "bgm_story";
	public const string Sound_bgm_room2 = "bgm_room2";
	public const string Sound_bgm_sleep = "bgm_sleep";
	public const string Sound_bgm_love = "bgm_love";
	public const string Sound_bgm_note = "bgm_note";
	public const string Sound_bgm_cook = "bgm_cook";
	public const string Sound_bgm_winter = "bgm_winter";
	public const string Sound_bgm_glass = "bgm_glass";
	public const string Sound_bgm_cat = "bgm_cat";
	public const string Sound_bgm_boss = "bgm_boss";
	public const string Sound_bgm_no = "bgm_no";
	public const string Sound_bgm_happy = "bgm_happy";
	public const string Sound_bgm_sad = "bgm_sad";
	public const string Sound_bgm_mobile = "bgm_mobile";
	
	/// <summary>
	/// A public serialized field, so a value saved on a scene object in the Inspector replaces this
	/// default.
	/// </summary>
	public string basePathSaveData = "Assets/Resources/SaveData/";
	/// <summary>
	/// Recomputed from BaseSingleton.mLang on every read. With mLang "en" it yields "Xml/en/Story".
	/// </summary>
	public string baseXmlPath { get{ return string.Format("Xml/{0}/Story", Singleton<BaseSingleton>.Instance.mLang);} set{}}

	/// <summary>
	/// Builds a fresh 20-entry dictionary on each read: five datefull keys, ten datemini keys and
	/// five endingfull keys. Each format string renders placeholders 1, 3 and 4. Every value
	/// therefore reads as the bracketed category, an arrow, downloadUrl and text221, where the
	/// category is text222, text223 or text224 depending on the key group.
	/// </summary>
	public Dictionary<string, string> dicSnsMent_IOS { get
	{
		Dictionary<string, string> result = new Dictionary<string, string>();

		// Dictionary.Add throws on a repeated key, so any new entry needs a key not already listed
		// in this getter.
		result.Add("sns_ep_datefull_1", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text38"), Localization.Get("text222"), Localization.Get("text230"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datefull_2", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text39"), Localization.Get("text222"), Localization.Get("text231"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datefull_3", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text40"), Localization.Get("text222"), Localization.Get("text232"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datefull_4", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text41"), Localization.Get("text222"), Localization.Get("text233"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datefull_5", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text42"), Localization.Get("text222"), Localization.Get("text234"), downloadUrl, Localization.Get("text221")));

		result.Add("sns_ep_datemini_1", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text38"), Localization.Get("text223"), Localization.Get("text235"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_2", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text38"), Localization.Get("text223"), Localization.Get("text236"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_3", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text39"), Localization.Get("text223"), Localization.Get("text237"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_4", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text39"), Localization.Get("text223"), Localization.Get("text238"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_5", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text40"), Localization.Get("text223"), Localization.Get("text239"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_6", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text40"), Localization.Get("text223"), Localization.Get("text240"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_7", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text41"), Localization.Get("text223"), Localization.Get("text241"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_8", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text41"), Localization.Get("text223"), Localization.Get("text242"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_9", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text42"), Localization.Get("text223"), Localization.Get("text243"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_10", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text41"), Localization.Get("text223"), Localization.Get("text244"), downloadUrl, Localization.Get("text221")));

		result.Add("sns_ep_endingfull_1", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text38"), Localization.Get("text224"), Localization.Get("text225"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_endingfull_2", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text39"), Localization.Get("text224"), Localization.Get("text226"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_endingfull_3", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text40"), Localization.Get("text224"), Localization.Get("text227"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_endingfull_4", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text41"), Localization.Get("text224"), Localization.Get("text228"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_endingfull_5", string.Format("[{1}] ▶ {3} {4}", Localization.Get("text42"), Localization.Get("text224"), Localization.Get("text229"), downloadUrl, Localization.Get("text221")));

		return result;
	}}
	
	/// <summary>
	/// Uses the same 20 keys as dicSnsMent_IOS and is also rebuilt on each read. Date entries
	/// render the bracketed category, an arrow, downloadUrl and text221.
	/// </summary>
	public Dictionary<string, string> dicSnsMent { get
	{
		Dictionary<string, string> result = new Dictionary<string, string>();
		
		result.Add("sns_ep_datefull_1", string.Format("[{1}] ▶ {2} {3}", Localization.Get("text38"), Localization.Get("text222"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datefull_2", string.Format("[{1}] ▶ {2} {3}", Localization.Get("text39"), Localization.Get("text222"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datefull_3", string.Format("[{1}] ▶ {2} {3}", Localization.Get("text40"), Localization.Get("text222"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datefull_4", string.Format("[{1}] ▶ {2} {3}", Localization.Get("text41"), Localization.Get("text222"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datefull_5", string.Format("[{1}] ▶ {2} {3}", Localization.Get("text42"), Localization.Get("text222"), downloadUrl, Localization.Get("text221")));
		
		result.Add("sns_ep_datemini_1", string.Format("[{1}] ▶ {2} {3}", Localization.Get("text38"), Localization.Get("text223"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_2", string.Format("[{1}] ▶ {2} {3}", Localization.Get("text38"), Localization.Get("text223"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_3", string.Format("[{1}] ▶ {2} {3}", Localization.Get("text39"), Localization.Get("text223"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_4", string.Format("[{1}] ▶ {2} {3}", Localization.Get("text39"), Localization.Get("text223"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_5", string.Format("[{1}] ▶ {2} {3}", Localization.Get("text40"), Localization.Get("text223"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_6", string.Format("[{1}] ▶ {2} {3}", Localization.Get("text40"), Localization.Get("text223"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_7", string.Format("[{1}] ▶ {2} {3}", Localization.Get("text41"), Localization.Get("text223"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_8", string.Format("[{1}] ▶ {2} {3}", Localization.Get("text41"), Localization.Get("text223"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_9", string.Format("[{1}] ▶ {2} {3}", Localization.Get("text42"), Localization.Get("text223"), downloadUrl, Localization.Get("text221")));
		result.Add("sns_ep_datemini_10", string.Format("[{1}] ▶ {2} {3}", Localization.Get("text42"), Localization.Get("text223"), downloadUrl, Localization.Get("text221")));

		// Ending entries also render argument 4, their own text from text225 to text229, between
		// the category and the arrow. For example, sns_ep_endingfull_2 becomes "[text224] text226
		// ▶ text220 text221", with each key replaced by its localized text.
		result.Add("sns_ep_endingfull_1", string.Format("[{1}] {4} ▶ {2} {3}", Localization.Get("text38"), Localization.Get("text224"), downloadUrl, Localization.Get("text221"), Localization.Get("text225")));
		result.Add("sns_ep_endingfull_2", string.Format("[{1}] {4} ▶ {2} {3}", Localization.Get("text39"), Localization.Get("text224"), downloadUrl, Localization.Get("text221"), Localization.Get("text226")));
		result.Add("sns_ep_endingfull_3", string.Format("[{1}] {4} ▶ {2} {3}", Localization.Get("text40"), Localization.Get("text224"), downloadUrl, Localization.Get("text221"), Localization.Get("text227")));
		result.Add("sns_ep_endingfull_4", string.Format("[{1}] {4} ▶ {2} {3}", Localization.Get("text41"), Localization.Get("text224"), downloadUrl, Localization.Get("text221"), Localization.Get("text228")));
		result.Add("sns_ep_endingfull_5", string.Format("[{1}] {4} ▶ {2} {3}", Localization.Get("text42"), Localization.Get("text224"), downloadUrl, Localization.Get("text221"), Localization.Get("text229")));
		
		return result;
	}}

	/// <summary>
	/// Indexed by character number 1 to 5, with slot 0 empty so that index 0 yields no clip name.
	/// BoyNames and BoyNamesAndString use the same 1-based layout.
	/// </summary>
	public string[] BoyBgm = new string[]{string.Empty,
		Strings.Sound_bgm_cook,
		Strings.Sound_bgm_winter,
		Strings.Sound_bgm_glass,
		Strings.Sound_bgm_cat,
		Strings.Sound_bgm_boss
	};
	
	/// <summary>
	/// Localized on each read, so share messages pick up the current language's text220 each time
	/// they are built.
	/// </summary>
	public string downloadUrl { get { return Localization.Get("text220"); } }
	
	/// <summary>
	/// Returns a new array on each read, with indices 1 to 5 mapped to text38 through text42.
	/// </summary>
	public string[] BoyNames { get { return new string[]{string.Empty,
				Localization.Get("text38"),
				Localization.Get("text39"),
				Localization.Get("text40"),
				Localization.Get("text41"),
				Localization.Get("text42")
			};}}

	/// <summary>
	/// Indices 1 to 4 return text142 and index 5 returns text143. Callers use the same index as
	/// BoyNames.
	/// </summary>
	public string[] BoyNamesAndString { get { return new string[]{string.Empty,
				Localization.Get("text142"),
				Localization.Get("text142"),
				Localization.Get("text142"),
				Localization.Get("text142"),
				Localization.Get("text143")
			};}}
	
	/// <summary>
	/// In-app product ids kept as constants, so every caller uses one spelling.
	/// </summary>
	public const string InApp_sp_g_silver_3300 = "sp_g_silver_3300";
	public const string InApp_sp_g_silver_5500 = "sp_g_silver_5500";
	public const string InApp_sp_g_silver_11000 = "sp_g_silver_11000";
	public const string InApp_sp_g_package1_11000 = "sp_g_package1_11000";
	public const string InApp_sp_g_package2_4400 = "sp_g_package2_4400";
	public const string InApp_sp_g_package3_5500 = "sp_g_package3_5500"; 
	
	/// <summary>
	/// An instance field whose value is the same as its own name, used as a key string.
	/// </summary>
	public string key_storySendDataType = "key_storySendDataType";
}

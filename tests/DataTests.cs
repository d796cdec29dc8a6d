/*
 * Checks the game's data: how XmlParser maps XML attributes onto fields, that each table
 * GetXmlData loads has the rows and order the code indexes, that every localization key the code
 * asks for has a text, and that SaveData and the SaveDataType wrappers give back what they kept.
 * Tests on saved state reuse one folder from Game.NewSaveFolder across two boots, and the last
 * test reads values back under a German culture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Row type for the parser test; number starts at -1, so a row without that attribute shows that
/// the default is left alone.
/// </summary>
public class XmlRow
{
	public int number = -1;
	public string text;
	public bool flag;
	public float size;
	public MembershipGrade grade;
}

public class DataTests
{
	[Fact]
	public void XmlParserReadsFieldsEnumsByNameAndMissingFile()
	{
		PlayerLoop.Reset();
		string root = Resources.root, folder = Game.NewSaveFolder();
		// The first row sets every field, including Chinese text and an enum by its name; the
		// second sets only text.
		File.WriteAllText(Path.Combine(folder, "Small.xml"), "<rows><row number=\"3\" text=\"你好\" flag=\"True\" size=\"1.5\" grade=\"GOLD\"/><row text=\"b\"/></rows>");
		try
		{
			// Resources.root is static, so it is put back in finally even when an assertion fails,
			// for later tests that read the real files.
			Resources.root = folder;
			List<XmlRow> rows = XmlParser.Read<XmlRow>("Small", false);
			Assert.Equal(2, rows.Count);
			Assert.Equal((3, "你好", true, 1.5f, MembershipGrade.GOLD), (rows[0].number, rows[0].text, rows[0].flag, rows[0].size, rows[0].grade));
			Assert.Equal((-1, "b"), (rows[1].number, rows[1].text));
			// A missing file gives an empty list and an Error: line naming it, not an exception.
			Assert.Empty(XmlParser.Read<XmlRow>("Missing", false));
			Assert.Contains(Debug.lines, line => line.StartsWith("Error:") && line.Contains("Missing"));
		}
		finally
		{
			Resources.root = root;
		}
	}

	/// <summary>
	/// Asserts that row i holds index i for each i below count; rows past count are not checked,
	/// and a list with fewer rows fails through the list indexer.
	/// </summary>
	static void Rows<T>(List<T> rows, int count, Func<T, int> index)
	{
		for (int i = 0; i < count; i++) Assert.Equal(i, index(rows[i]));
	}

	[Fact]
	public void EveryTableLoadsTheRowsTheCodeIndexes()
	{
		Game.Boot();
		GetXmlData xml = Singleton<GetXmlData>.Instance;
		// The story files StoryManager names over a whole run of each character.
		for (CharacterList who = CharacterList.BOY1; who <= CharacterList.BOY5; who++)
			foreach (string day in "0 1 2 3 4 4YES 4NO 5 6YES 6NO 7 8 8YES 8NO 9 10 11 11YES 11NO 12 13 13YES 13NO 14 15HAPPY 15NORMAL 15SAD".Split(' '))
				Assert.NotEmpty(XmlParser.Read<StoryData>($"{Singleton<Strings>.Instance.baseXmlPath}/{who}_{day}", false));
		Assert.DoesNotContain(Debug.lines, line => line.Contains("XmlParser"));
		int grades = Enum.GetValues(typeof(MembershipGrade)).Length;
		Rows(xml.listLookDefaultData, 7, row => (int)row.character);
		Assert.Equal(new[] { 7, 5 }, xml.listAudioData.ConvertAll(list => list.Count));
		Rows(xml.listSelectDialogue, 6, row => row.who);
		Rows(xml.listLevelupDialogue, 6, row => row.who);
		Rows(xml.listProfileData, 6, row => (int)row.who);
		Rows(xml.listDateMessage, 6, row => (int)row.who);
		Rows(xml.listHappyEndingLimitData, 6, row => (int)row.who);
		Assert.Equal(16, xml.listInsomniaMessage.Count);
		Assert.Equal(grades, xml.listMembershipGradeLimitData.Count);
		Rows(xml.listMembershipGradeLimitData, grades, row => (int)row.grade);
		// Equal on the two sequences compares row by row, so limitPoint must rise in the grade
		// order checked just above.
		Assert.Equal(xml.listMembershipGradeLimitData, xml.listMembershipGradeLimitData.OrderBy(row => row.limitPoint));
		foreach (List<LookChangeData> table in xml.dicLookChangeData.Values) Rows(table, table.Count, row => row.id);
		// 7 faces and eyebrows per character, ids (who - 1) * 7 + face - 1.
		Assert.Equal(CharacterList.BOY5, xml.dicLookChangeData[LookChangeItemType.FACE][34].character);
		Assert.Equal(CharacterList.BOY5, xml.dicLookChangeData[LookChangeItemType.EYEBROW][34].character);
		foreach (List<LookChangeSetData> sets in xml.dicLookChangeSetData.Values) Rows(sets, 4, row => row.id);
		Assert.Equal(6, xml.dicLookChangeSetData.Count);
		for (CharacterList who = CharacterList.BOY1; who <= CharacterList.BOY5; who++)
		{
			Assert.Equal(20, xml.dicSkinshipData[who].Count);
			Rows(xml.dicMembershipGradeData[who], grades, row => (int)row.grade);
		}
		Game.NoExceptions();
	}

	[Fact]
	public void LocalizationHasATextForEveryKey()
	{
		Game.Boot();
		// The keys the code asks for: those of text1..text282 it uses, and googleUrl.
		List<string> all = new List<string> { "googleUrl" };
		foreach (string range in "1 2 18-23 32 38-42 85 88 91-95 99 100 104-106 112 121-124 141-143 150 186 188-201 211 215 220-246 252-259 265-270 276-282".Split(' '))
		{
			// Doubling the range turns 18-23 into 18-23-18-23, whose first two parts are 18 and
			// 23, and a single 1 into 1-1, so one split serves both forms.
			string[] ends = (range + "-" + range).Split('-');
			for (int i = int.Parse(ends[0]); i <= int.Parse(ends[1]); i++) all.Add("text" + i);
		}
		// A key counts as missing when Get hands back the key itself or an empty string.
		Assert.Empty(all.FindAll(key => Localization.Get(key) == key || Localization.Get(key) == ""));
		Assert.Contains("{0}", Localization.Get("text276"));
		Assert.Equal("ChineseSimplified", Localization.language);
	}

	[Fact]
	public void ProgressSurvivesARestart()
	{
		string folder = Game.NewSaveFolder();
		Game.Boot(folder);
		SaveData save = Game.Save;
		save.money = 1234;
		save.membershipPoint = 30;
		save.SetUserName(new NameType { firstName = "张", secondName = "三" }, respond => { });
		CharacterType boy = save.characterdata[CharacterList.BOY2];
		boy.happyPoint = 17;
		boy.AddListMetDay("BOY2_1", CharacterList.BOY2, 1, StoryType.COMMON);
		boy.ChangeItemData(3);
		boy.SetCurrentStoredStory("BOY2_4", 4, 1, 12, "bgm_love", "bg_2");
		string code = save.GetUserName().codeNumber;
		save.dontGetReviewReward = true;
		PlayerLoop.Run(0.5f);
		string prefs = File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt"));
		// Money must not show up in the prefs file in plain text, neither as the key name nor as
		// the value 1234.
		Assert.DoesNotContain("Money", prefs);
		Assert.DoesNotContain("1234", prefs);

		Game.Boot(folder);
		save = Game.Save;
		boy = save.characterdata[CharacterList.BOY2];
		Assert.Equal(1234, save.money);
		Assert.Equal(40, save.membershipPoint);
		Assert.Equal(MembershipGrade.BLUE, save.membershipGrade);
		Assert.True(save.isDontGetMembershipReward && save.dontGetReviewReward);
		Assert.Equal("张三", save.GetUserName().GetFullName());
		Assert.Equal(code, save.GetUserName().codeNumber);
		Assert.Equal(17, boy.happyPoint);
		Assert.True(boy.IsMetDay("BOY2_1") && boy.IsBuyItemData(3) && boy.wearItemData == 3);
		StoreDialogueDataType story = boy.GetCurrentStoredStory();
		Assert.Equal(("BOY2_4", 4, 1, 12, "bgm_love", "bg_2"), (story.fileName, story.day, story.choiceType, story.storyIdx, story.bgm, story.bgImg));
		Game.NoExceptions();
	}

	[Fact]
	public void UserNameRules()
	{
		Game.Boot();
		SaveData save = Game.Save;
		List<SaveData.NameRespond> responds = new List<SaveData.NameRespond>();
		// An empty first name gives NULL and a nine-character one NUMBER; the English setter then
		// accepts a twelve-letter first name.
		save.SetUserName(new NameType { firstName = "", secondName = "三" }, responds.Add);
		save.SetUserName(new NameType { firstName = "一二三四五六七八九", secondName = "三" }, responds.Add);
		save.SetUserName_For_English(new NameType { firstName = "Alexandrinaa", secondName = "Li" }, responds.Add);
		Assert.Equal(new[] { SaveData.NameRespond.NULL, SaveData.NameRespond.NUMBER, SaveData.NameRespond.OK }, responds);
		string code = save.GetUserName().codeNumber;
		// The code is a digit, a capital letter and five digits, seven characters in all.
		Assert.Matches("^[0-9][A-Z][0-9]{5}$", code);
		Assert.Equal("Alexandrinaa", save.GetUserName().firstName);
	}

	[Fact]
	public void MembershipGradeChangesOnceWhenALimitIsCrossed()
	{
		Game.Boot();
		SaveData save = Game.Save;
		List<MembershipGrade> changes = new List<MembershipGrade>();
		Action<MembershipGrade> listen = changes.Add;
		// ChangeMembership is static, so the listener is removed before the assertions and cannot
		// collect changes from other tests.
		SaveData.ChangeMembership += listen;
		save.membershipPoint = 10;
		save.membershipPoint = 25;
		// Of the writes 10, 25 and 30, only one crosses a grade limit, so a single change to BLUE
		// is raised.
		save.membershipPoint = 30;
		SaveData.ChangeMembership -= listen;
		Assert.Equal(new[] { MembershipGrade.BLUE }, changes);
		Assert.True(save.isDontGetMembershipReward);
		Game.NoExceptions();
	}

	[Fact]
	public void SavedTypesReadBackWhatWasKept()
	{
		Game.Boot();
		SaveDataType.boolMatrix cells = new SaveDataType.boolMatrix("cells", 2, 13);
		cells[1, 1] = true;
		// Columns 11 and 12 are the last two of the 13; cell [1, 1] is set and then cleared, to
		// check that a false is kept too.
		cells[1, 11] = true;
		cells[1, 12] = true;
		cells[1, 1] = false;
		SaveDataType.stringSingleList names = new SaveDataType.stringSingleList("names");
		names.addItem("a");
		names.addItem("b");
		names.RemoveItem("a");
		new SaveDataType.mClass<NameType>().setClass(new NameType { firstName = null, secondName = "三" }, "name");
		SaveDataType.MD5Prefs.mSetDictionary("pairs", new Dictionary<string, string> { { "a", "" }, { "b", "2" } });
		SaveDataType.mFloat size = new SaveDataType.mFloat("size");
		size.data = 0.5f;

		// German culture writes 0.5 as 0,5, so reading back under de-DE checks that the loads do
		// not depend on the current culture.
		Game.InCulture("de-DE", () =>
		{
			cells.load();
			names.load();
			SaveDataType.mClass<NameType> name = new SaveDataType.mClass<NameType>();
			name.load("name");
			size.load();
			Assert.True(cells[1, 11] && cells[1, 12] && !cells[1, 1]);
			Assert.False(names.ContainsItem("a"));
			Assert.Equal("三", name.getClass().secondName);
			Assert.Equal(new Dictionary<string, string> { { "a", "" }, { "b", "2" } }, SaveDataType.MD5Prefs.mGetDictionary("pairs", new Dictionary<string, string>()));
			Assert.Equal(0.5f, size.data);
		});
	}
}

/*
 * Tests single components on bare GameObjects, mostly after PlayerLoop.Reset rather than a full
 * boot: Hangul typing, a TextFx label, click forwarding, QA money buttons, a singleton base class
 * and a layer helper. Time moves only through PlayerLoop.Step and PlayerLoop.Run.
 */
using System.Collections.Generic;
using TelreVia;
using UnityEngine;
using Xunit;

public class ComponentTests
{
	class GuiReceiver : EventManager
	{
		public List<string> got = new List<string>();
		public override void OnClick(GameObject gui) { got.Add("click " + gui.name); }
		public override void OnPress(GameObject gui) { got.Add("press " + gui.name); }
		public override void OnRelease(GameObject gui) { got.Add("release " + gui.name); }
	}

	class Solo : iGoSingleTone<Solo>
	{
	}

	[Fact]
	public void HteTypesHangulJamoByJamoAtItsDelayAndStep()
	{
		PlayerLoop.Reset();
		List<string> typed = new List<string>();
		HTE hte = new GameObject("hte").AddComponent<HTE>();
		// With step 1 each jamo adds one output: 한 is ㅎ, ㅏ, ㄴ, so at 0.1 s per step three strings
		// are out by 0.25 s.
		hte.Begin(s => typed.Add(s), "한글", 0.1f, 1);
		PlayerLoop.Run(0.25f);
		Assert.Equal(new[] { "ㅎ", "하", "한" }, typed);
		PlayerLoop.Run(1f);
		// The finished text is delivered once more at the end, hence the repeated 한글.
		Assert.Equal(new[] { "ㅎ", "하", "한", "한ㄱ", "한그", "한글", "한글" }, typed);

		typed.Clear();
		hte.Begin(s => typed.Add(s), "한글", 0.1f, 2);
		PlayerLoop.Run(1f);
		// Step 2 skips every other jamo: outputs come after 2, 4 and 6 jamo, then the final
		// repeat.
		Assert.Equal(new[] { "하", "한ㄱ", "한글", "한글" }, typed);

		// Typed into the member chosen in the inspector, from Awake.
		GameObject obj = new GameObject("inspector");
		// The object stays inactive while the fields are set, so Awake, which starts the typing,
		// runs only on SetActive(true).
		obj.SetActive(false);
		UILabel label = obj.AddComponent<UILabel>();
		HTE_forInspector typer = obj.AddComponent<HTE_forInspector>();
		typer.originString = "한글";
		typer.data.popupTarget = label;
		typer.data.popupStr = "text";
		obj.SetActive(true);
		PlayerLoop.Run(0.06f);
		Assert.Equal("하", label.text);
		PlayerLoop.Run(1f);
		Assert.Equal("한글", label.text);

		GameObject demo = new GameObject("demo");
		GUIText guiText = demo.AddComponent<GUIText>();
		demo.AddComponent<HTE_Demo>();
		PlayerLoop.Run(20f);
		Assert.StartsWith("첫번째 문자열\nNext/Prev", guiText.text);
		Game.NoExceptions();
	}

	[Fact]
	public void CombineSampleJoinsJamoIntoHangul()
	{
		PlayerLoop.Reset();
		new GameObject("sample").AddComponent<HTE_CombineSample>();
		// The sample logs both strings as soon as it is added, with no frame stepped.
		Assert.Equal(new[] { "한글", "한글합치기" }, Debug.lines);
	}

	[Fact]
	public void TextFxLabelDrawsANewTextAfterTheSameTextWasSetAgain()
	{
		PlayerLoop.Reset();
		TextFx.TextFxNGUI label = new GameObject("fx").AddComponent<TextFx.TextFxNGUI>();
		label.SetText("ab");
		PlayerLoop.Step();
		label.SetText("ab");
		PlayerLoop.Step();
		label.SetText("abc");
		PlayerLoop.Step();
		// 12 matches four vertices for each of the three letters of abc, the new text.
		Assert.Equal(12, label.NumMeshVerts);
		Game.NoExceptions();
	}

	[Fact]
	public void ClickEventReceiverForwardsToGuiReceiver()
	{
		PlayerLoop.Reset();
		GuiReceiver receiver = new GameObject("GUI@").AddComponent<GuiReceiver>();
		GameObject button = new GameObject("button");
		button.AddComponent<ClickEventReceiver>();
		PlayerLoop.Step();
		button.SendMessage("OnClick");
		button.SendMessage("OnPress", true);
		// OnPress with true is forwarded as a press and with false as a release.
		button.SendMessage("OnPress", false);
		Assert.Equal(new[] { "click button", "press button", "release button" }, receiver.got);
		Game.NoExceptions();
	}

	[Fact]
	public void QaButtonsAddAndRemove3000()
	{
		Game.Boot();
		long money = Game.Save.money;
		GameObject qa = new GameObject("QA");
		qa.AddComponent<DV_For_QA>();
		qa.SendMessage("DonUp_Clicked");
		Assert.Equal(money + 3000, Game.Save.money);
		qa.SendMessage("DonDown_Clicked");
		qa.SendMessage("DonDown_Clicked");
		// One up and two downs: money + 3000 - 3000 - 3000 = money - 3000.
		Assert.Equal(money - 3000, Game.Save.money);
		Game.NoExceptions();
	}

	[Fact]
	public void SecondSingletonCopyGoesAndTheFirstStaysInstance()
	{
		PlayerLoop.Reset();
		Solo first = new GameObject("first").AddComponent<Solo>();
		new GameObject("second").AddComponent<Solo>();
		PlayerLoop.Step();
		Assert.Same(first, Solo.Instance);
	}

	[Fact]
	public void GetLayerShowsTheObjectsLayerOnTheCamera()
	{
		PlayerLoop.Reset();
		DV_GetLayer getLayer = new GameObject("camera").AddComponent<DV_GetLayer>();
		getLayer.m_Camera = getLayer.gameObject.AddComponent<Camera>();
		getLayer.m_Obj = new GameObject("ui") { layer = 5 };
		PlayerLoop.Step();
		// Layer 5 becomes the mask 1 << 5 = 32, so the camera renders only that layer.
		Assert.Equal(1 << 5, getLayer.m_Camera.cullingMask);
	}
}

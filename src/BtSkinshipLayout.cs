/*
 * Places and locks one balloon button on the skinship screen. Skinship calls SetValue on each
 * button at start. That call shows LockObj when the button's type id is missing from
 * skinship.listSkinship, then positions and mirrors the button using two tables indexed by
 * character and type. BIRDKISS buttons skip all of this. A click is passed back to Skinship only
 * for unlocked types.
 */
using UnityEngine;

/// <summary>
/// 스킨십 선택 앞쪽 벌룬 버튼 레이아웃
/// </summary>
public class BtSkinshipLayout : MonoBehaviour {

	// 스킨십 타입
	public SkinshipType type;

	// 스킨십 조건 잠금
	public GameObject LockObj;

	public Skinship skinship;

	/// <summary>
	/// Rows are read as (int)skinship.who - 1 and columns as (int)type - 1, so both enums start at
	/// 1. For example, who 2 and type 3 give btPos[1,2] = (305,28). There are 5 rows and 8 columns.
	/// </summary>
	Vector2[,] btPos = new Vector2[,]{
		//리사                                                                                 린다
		//머리쓰다듬기          안기             팔베기              등 허리만지기      무릎베개        손잡기 	    손등쓰다듬기                키스       가슴어필

		{new Vector2(204, 481), new Vector2(-292, 253), new Vector2(300,43), new Vector2(-310,-67), new Vector2(258,-520),  new Vector2(298, -298), new Vector2(-243, -328), new Vector2(-160, 92)},

		//카렌  
		{new Vector2(173, 483), new Vector2(-277, 230), new Vector2(305,28), new Vector2(-310,11), new Vector2(236, -506),  new Vector2(307, -363), new Vector2(-257, -252), new Vector2(-160, 92)},

		//사나
		{new Vector2(131, 430), new Vector2(228, 230), new Vector2(258,26), new Vector2(-298,-18), new Vector2(-269, -513),  new Vector2(192, -256), new Vector2(-305, -286), new Vector2(-218, 92)},

		//메리
		{new Vector2(183, 405), new Vector2(-252, 180), new Vector2(290,10), new Vector2(-305,-21), new Vector2(227, -507),  new Vector2(297, -352), new Vector2(-237, -215), new Vector2(-130, 70)},
        
        //실리아
        {new Vector2(157, 484), new Vector2(-287, 259), new Vector2(290,82), new Vector2(290,-70), new Vector2(-270, -506),  new Vector2(170, -328), new Vector2(-300, -274), new Vector2(-192, 150)},
	};

	/// <summary>
	/// Same shape and indexing as btPos. A true entry turns the button 180 degrees about Y, which
	/// mirrors its balloon.
	/// </summary>
	bool[,] btRot = new bool[,]{
		//리사                                                                                 린다
		//머리쓰다듬기          안기             팔베기              등 허리만지기      무릎베개        손잡기 	    손등쓰다듬기                키스       가슴어필

		{false, true, false, true, false,  false, true, true},

		//카렌  
		{false, true, false, true, false,  false, true, true},
        
        //사나
		{false, false, false, true, true,  false, true, true},

		//메리
		{false, true, false, true, false,  false, true, true},
        
		//실리아
		{false, true, false, false, true,  false, true, true},
	};

	public virtual void SetValue () {
		Debug.Log (type);


		if (type != SkinshipType.BIRDKISS) {
			// The id list comes from the character's save data, so only types already in it are
			// shown unlocked.
			if (skinship.listSkinship.Contains ((int)type))
				LockObj.SetActive (false);
			else
				LockObj.SetActive (true);

			// Who values above 5 or type values above 8 fall outside the table bounds.
			transform.localPosition = btPos [(int)skinship.who - 1, (int)type - 1];
			transform.localRotation = btRot [(int)skinship.who - 1, (int)type - 1] ? Quaternion.Euler (0, 180, 0) : Quaternion.Euler (0, 0, 0);
		}

	}

	public virtual void OnClickBtSkinship () {
		// Clicks on locked types do nothing. For unlocked types, Skinship stores the type and
		// switches to its SELECT view.
		if (skinship.listSkinship.Contains ((int)type))
			skinship.SetSkinshipTypeForSelect (type);
	}
}

using UnityEngine;

//새음성이나 다른 음성이 있는 뷰의 관리자
public class VoiceViewManager : MonoBehaviour {
	
	//Voice Scene
	public Voice voice;
	
	//SubItem grid
	public UIGrid grid;
	
	//Item의 타입
	public ItemType itemType;
	
	//Item 데이터
	public GameObject itemDataObj;
	
	//부모
	public GameObject itemsParentObj;
	
	//카테고리 이름
	private string categoryName;
	
	//카테고리에 해당하는 아이템 갯수
	public int itemLength;
	
	//카테고리에 따른 아이템 갯수
	private int[] itemLengthData = new int[] {0, 7, 5};
	
	// Use this for initialization
	private void Start () {
		
		//아이템 갯수 초기화
		itemLength = itemLengthData[(int)itemType];
		//itemData 복사
		for(int i = 0; i < itemLength; i++)
		{
			// The count comes from itemLengthData by itemType, so type 1 builds items 0 to 6 and
			// type 0 builds none.
			CreateItems(i);
		}
		//itemData 정리
		grid.Reposition();
	}
	
	//item 생성
	public void CreateItems(int _index)
	{
		//data 복사
		GameObject _item = Instantiate( itemDataObj );
		//하이어라키 부모 연결
		_item.transform.localPosition = Vector3.zero;
		_item.transform.parent = itemsParentObj.transform;
		// Scale is reset after parenting, because assigning a parent keeps the world scale.
		_item.transform.localScale = Vector3.one;
		//item 이름
		_item.GetComponent<ItemData>().SetValue(voice.who, itemType, _index, voice);
	}
}

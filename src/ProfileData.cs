/*
 * Plain holder of one character's profile text, read by collectionViewLayout.
 */
using UnityEngine;

public class ProfileData {

	public CharacterList who;
	public string name;
	public string age;
	public string work;
	public string workLength;
	public string hashTag;
}

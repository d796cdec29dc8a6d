/*
 * Plain data holder that pairs a character with an ending type.
 */
using UnityEngine;


public class EndingSendObj
{
	public CharacterType characterData;
	public EndingType endingType;
}

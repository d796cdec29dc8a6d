/*
 * Wraps PlayerPrefs with persistent containers whose changes write through at once: each change
 * re-serializes the whole content into one string with "#s1#", "#s2#" or "#s3#" separators and
 * hands it to MD5Prefs. MD5Prefs stores every value, whatever its type, as an
 * AES256Cipher-encrypted string under the uppercase hex MD5 of its key, so stored data is found
 * again only through these methods. Containers take in stored data or their defaults only when
 * load is called, and delete resets memory and removes the stored key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Globalization;
using UnityEngine;

namespace SaveDataType
{
	/// <summary>
	/// Saves only the indices that are true, in the order they became true. Setting [3] and then
	/// [0] to true saves "3#s1#0", and clearing [3] afterwards saves "0".
	/// </summary>
	public class boolArray
	{
		private bool[] _data;
		private string _key = string.Empty;
		private bool[] _defaultValue;
		/// <summary>
		/// Mirrors the true entries of _data, because save serializes only this list. Every write
		/// to _data through the indexer, load or reset also adds or removes an index here.
		/// </summary>
		private List<int> trueList;

		public boolArray (string key, int length)
		{
			_key = key;
			_data = new bool[length];
			trueList = new List<int> ();
		}

		public bool this [int idx]{
			get{ 
				return _data [idx];
			}
			set{ 
				// Only a real change is stored, so assigning the current value writes nothing;
				// each change rewrites the whole stored list.
				if (_data [idx] != value) {
					_data [idx] = value;
					if (value) {
						add (idx);
					} else {
						remove (idx);
					}
					save ();
				}
			}
		}

		private void add (int idx)
		{
			trueList.Add (idx);
		}

		private void remove (int idx)
		{
			trueList.Remove(idx);
		}

		private void save ()
		{
			StringBuilder sb = new StringBuilder ();
			for (int i = 0; i < trueList.Count; i++) {
				if (i > 0)
					sb.Append ("#s1#");

				sb.Append (trueList[i].ToString());
			}

			MD5Prefs.mSetString (_key, sb.ToString ());
		}

		public void load (bool[] defaultValue = null)
		{
			// The defaults are copied, so later changes to the caller's array do not affect them.
			// They are kept for reset, both in this call and in delete.
			if (defaultValue != null) {
				_defaultValue = new bool[defaultValue.Length];
				for (int i = 0; i < defaultValue.Length; i++) {
					_defaultValue [i] = defaultValue [i];
				}
			}

			if (MD5Prefs.mHasKey (_key)) {
				// Stored data replaces memory entirely; an empty stored string leaves every entry
				// false instead of falling back to the defaults.
				clear ();
				string _string = MD5Prefs.mGetString (_key, string.Empty);
				if (_string != string.Empty) {
					string[] arr = Regex.Split (_string, "#s1#");
					for (int i = 0; i < arr.Length; i++) {
						// Indices at or past the array length are skipped, so stored "2#s1#7"
						// loaded into a length-5 array sets only [2].
						if(int.Parse(arr[i]) < _data.Length)
						{
							int pos = int.Parse (arr [i]);
							add (pos);
							_data [pos] = true;
						}
					}
				}
			} else {
				reset ();
			}
		}

		public void clear()
		{
			trueList.Clear ();
			for(int i=0; i<_data.Length; i++)
			{
				_data[i] = false;
			}
		}

		/// <summary>
		/// Applies the defaults to memory only; nothing is stored until an indexer write changes an
		/// entry.
		/// </summary>
		private void reset ()
		{
			clear ();
			if (_defaultValue != null) {
				for (int i = 0; i < _defaultValue.Length; i++) {
					_data [i] = _defaultValue[i];

					if (_defaultValue [i])
						add (i);
				}
			}
		}

		public void delete ()
		{
			// Memory returns to the defaults and the key is removed, so the next load takes the
			// defaults again.
			reset ();
			MD5Prefs.mDeleteKey (_key);
		}
	}

	/// <summary>
	/// Keeps the stored form in trueList as "row#s1#col" pairs joined by "#s2#", extending it as
	/// cells become true. Setting (1,2) and then (0,3) saves "1#s1#2#s2#0#s1#3".
	/// </summary>
	public class boolMatrix{
		private bool[,] _data;
		private string _key = string.Empty;

		private string trueList = string.Empty;

		public boolMatrix(string key, int row, int col)
		{
			_key = key;
			_data = new bool[row,col];
		}

		public bool this[int row, int col]{
			get{ 
				return _data[row, col];
			}
			set{ 
				if (_data [row, col] != value) {
					_data [row, col] = value;
					if (value) {
						add (row, col);
					} else {
						remove(row, col);
					}
					save ();
				}
			}
		}

		private void add(int row, int col)
		{
			StringBuilder sb = new StringBuilder ();
			// The separator goes in only between pairs, so the first pair has no leading "#s2#".
			if (trueList != string.Empty) {
				sb.Append (trueList);
				sb.Append ("#s2#");
			}

			sb.Append (row);
			sb.Append ("#s1#");
			sb.Append (col);

			trueList = sb.ToString ();
		}

		private void remove(int row, int col)
		{
			Debug.Log ("remove");
			StringBuilder sb = new StringBuilder ();
			sb.Append (row);
			sb.Append ("#s1#");
			sb.Append (col);
			Debug.Log (sb.ToString ());
			// Removes only the pair that matches whole, so "1#s1#2" leaves "11#s1#2" and "1#s1#23"
			// standing, and the separators stay well formed.
			List<string> pairs = new List<string> (Regex.Split (trueList, "#s2#"));
			pairs.Remove (sb.ToString ());
			trueList = string.Join ("#s2#", pairs.ToArray ());
		}

		/// <summary>
		/// Writes trueList as it stands, so trueList must already match _data when this runs.
		/// </summary>
		private void save()
		{
			MD5Prefs.mSetString (_key, trueList);
		}

		public void load()
		{
			clear ();

			if (MD5Prefs.mHasKey (_key)) {
				// The stored string also becomes trueList, so later add and remove calls extend
				// the loaded pairs. Without this, they would start a new list that overwrites the
				// stored pairs on the next save.
				string _string = trueList = MD5Prefs.mGetString (_key, string.Empty);
				if (_string != string.Empty) {
					string[] arr = Regex.Split (_string, "#s2#");
					string[] arr2;
					foreach (string item in arr)
					{
						arr2 = Regex.Split(item, "#s1#");
						_data[int.Parse(arr2[0]), int.Parse(arr2[1])] = true;
					}
				}
			}
		}

		/// <summary>
		/// Clears memory only. The stored string stays until the next indexer change saves the
		/// emptied list plus that change.
		/// </summary>
		public void clear()
		{
			for (int i = 0; i < _data.GetLength (0); i++) {
				for (int k = 0; k < _data.GetLength (1); k++) {
					_data [i, k] = false;
				}
			}
			trueList = string.Empty;
		}

		public void delete()
		{
			clear ();
			MD5Prefs.mDeleteKey (_key);
		}

		/// <summary>
		/// Dimension 0 gives the row count and dimension 1 the column count, as set in the
		/// constructor.
		/// </summary>
		public int getLength(int demension)
		{
			return _data.GetLength (demension);
		}
	}

	/// <summary>
	/// Saves every element in order, zeros included, as decimal text joined by "#s1#"; [5,0,7]
	/// saves "5#s1#0#s1#7".
	/// </summary>
	public class intArray
	{
		private int[] _data;
		private string _key = string.Empty;
		private int[] _defaultValue;

		public intArray (string key, int length)
		{
			_key = key;
			_data = new int[length];
		}

		public int this[int idx]{
			get{ 
				return _data[idx];
			}
			set{ 
				if (_data [idx] != value) {
					_data [idx] = value;
					save ();
				}
			}
		}

		private void save ()
		{
			StringBuilder sb = new StringBuilder ();
			for (int i = 0; i < _data.Length; i++) {
				if (i > 0)
					sb.Append ("#s1#");
				sb.Append (_data[i]);
			}

			MD5Prefs.mSetString (_key, sb.ToString ());
		}

		public void load( int[] defaultValue = null )
		{
			if (defaultValue != null) {
				_defaultValue = new int[ defaultValue.Length ];
				for (int i = 0; i < defaultValue.Length; i++) {
					_defaultValue [i] = defaultValue [i];
				}
			}

			if (MD5Prefs.mHasKey (_key)) {
				clear ();
				string _string = MD5Prefs.mGetString (_key, string.Empty);
				if (_string != string.Empty) {

					// Values are assigned by position and the piece "#null#" reads as 0. Entries
					// past the stored count keep the 0 set by clear.
					string[] arr = Regex.Split (_string, "#s1#");
					for (int i = 0; i < arr.Length; i++) {
						if ( arr[i] != "#null#") {
							_data [i] = int.Parse (arr [i]);
						} else {
							_data [i] = 0;
						}
					}
				}
			} else {
				reset ();
			}
		}

		public void clear()
		{
			for(int i=0; i<_data.Length; i++)
			{
				_data[i] = 0;
			}
		}

		/// <summary>
		/// Defaults fill positions from 0 and any remaining entries stay 0; this changes memory
		/// only and stores nothing.
		/// </summary>
		private void reset ()
		{
			clear ();
			if (_defaultValue != null) {
				for (int i = 0; i < _defaultValue.Length; i++) {
					_data [i] = _defaultValue[i];
				}
			}
		}

		public void delete ()
		{
			reset ();
			MD5Prefs.mDeleteKey (_key);
		}
	}

	/// <summary>
	/// Saves every slot in order joined by "#s1#", writing an empty string as "#null#" and reading
	/// that token back as string.Empty. A null slot appends nothing, so it also reads back as
	/// string.Empty rather than null.
	/// </summary>
	public class stringArray
	{
		private string[] _data;
		private string _key = string.Empty;
		private string[] _defaultValue;

		public stringArray (string key, int length)
		{
			_key = key;
			// Slots start null and become string.Empty once load clears or resets them.
			_data = new string[length];
		}

		public string this[int idx]{
			get{ 
				return _data[idx];
			}
			set{ 
				if (_data [idx] != value) {
					_data [idx] = value;
					save ();
				}
			}
		}

		private void save ()
		{
			StringBuilder sb = new StringBuilder ();
			for (int i = 0; i < _data.Length; i++) {
				if (i > 0)
					sb.Append ("#s1#");
				if (_data [i] != string.Empty) {
					sb.Append (_data [i]);
				} else {
					sb.Append ("#null#");
				}
			}

			MD5Prefs.mSetString (_key, sb.ToString ());
		}

		public void load( string[] defaultValue = null )
		{
			if (defaultValue != null) {
				_defaultValue = new string[ defaultValue.Length ];
				for (int i = 0; i < defaultValue.Length; i++) {
					_defaultValue [i] = defaultValue [i];
				}
			}

			if (MD5Prefs.mHasKey (_key)) {
				clear ();
				string _string = MD5Prefs.mGetString (_key, string.Empty);
				if (_string != string.Empty) {

					// A slot holding the literal text "#null#", or text containing "#s1#", does
					// not come back unchanged from a save and load.
					string[] arr = Regex.Split (_string, "#s1#");
					for (int i = 0; i < arr.Length; i++) {
						if( arr[i] != "#null#" ) {
							_data [i] = arr [i];
						} else {
							_data [i] = string.Empty;
						}
					}
				}
			} else {
				reset ();
			}
		}

		public void clear()
		{
			for(int i=0; i<_data.Length; i++)
			{
				_data[i] = string.Empty;
			}
		}

		private void reset ()
		{
			clear ();
			if (_defaultValue != null) {
				for (int i = 0; i < _defaultValue.Length; i++) {
					_data [i] = _defaultValue[i];
				}
			}
		}

		public void delete ()
		{
			reset ();
			MD5Prefs.mDeleteKey (_key);
		}
	}

	/// <summary>
	/// Keeps distinct strings in insertion order. addItem skips an item already present and
	/// RemoveItem skips one that is absent, so only real changes are stored.
	/// </summary>
	public class stringSingleList
	{
		private List<string> _data;
		private string _key = string.Empty;
		private string[] _defaultValue;

		public stringSingleList(string key)
		{
			_key = key;
			_data = new List<string> ();
		}

		public void addItem(string item)
		{
			if (!ContainsItem (item)) {
				_data.Add (item);
				saveList ();
			}
		}

		public void RemoveItem(string item)
		{
			if (ContainsItem (item)) {
				_data.Remove (item);
				saveList ();
			}
		}

		public bool ContainsItem(string item)
		{
			return _data.Contains (item);
		}

		/// <summary>
		/// Resets memory to the defaults given to an earlier load and stores nothing.
		/// </summary>
		public void clear()
		{
			_data.Clear ();
			if (_defaultValue != null) {
				for (int i = 0; i < _defaultValue.Length; i++) {
					_data.Add (_defaultValue [i]);
				}
			}
		}

		public void delete()
		{
			clear ();
			MD5Prefs.mDeleteKey (_key);
		}

		/// <summary>
		/// A stored key wins even when its string is empty, which loads an empty list rather than
		/// the defaults; defaults fill the list only when no key is stored. Stored items are added
		/// without the duplicate check that addItem makes.
		/// </summary>
		public void load(string[] defaultValue = null)
		{
			_data.Clear ();
			if (defaultValue != null) {
				_defaultValue = new string[defaultValue.Length];
				for (int i = 0; i < defaultValue.Length; i++) {
					_defaultValue [i] = defaultValue [i];
				}
			}

			if( MD5Prefs.mHasKey( _key ))
			{
				string _string = MD5Prefs.mGetString( _key, string.Empty );
				if (_string != string.Empty) {
					string[] arr = Regex.Split (_string, "#s1#");
					for (int i = 0; i < arr.Length; i++) {
						_data.Add (arr [i]);		
					}				
				}
			} else {
				if (_defaultValue != null) {
					for (int i = 0; i < _defaultValue.Length; i++) {
						_data.Add (_defaultValue [i]);
					}
				}
			}
		}

		private void saveList()
		{
			StringBuilder sb = new StringBuilder ();
			string _string = string.Empty;

			// Items are joined with "#s1#" only between them, so an empty list stores "" and
			// ["a","b"] stores "a#s1#b".
			for (int i = 0; i < _data.Count; i++) {
				sb.Append (_data [i]);
				if (i < _data.Count - 1) {
					sb.Append ("#s1#");
				}
			}

			_string = sb.ToString ();
			MD5Prefs.mSetString (_key, _string);
		}
	}
		
	/// <summary>
	/// Saves all public fields of T as "name#s1#value" pairs joined by "#s2#". A field whose value
	/// is null is saved as an empty value.
	/// </summary>
	public class mClass<T> where T : class, new() 
	{
		private string _key = string.Empty;
		private T _data;
		private T _defaultValue;
		private FieldInfo[] _field;

		/// <summary>
		/// _field holds T's public fields, read once; they fix the names that save writes and that
		/// load matches.
		/// </summary>
		public mClass()
		{
			_data = new T ();
			_field = typeof(T).GetFields ();
		}

		public T getClass()
		{
			return _data;
		}

		/// <summary>
		/// Replaces the held object and stores it at once under key. The caller keeps a reference
		/// to the same object, and later changes to it are stored only by another setClass.
		/// </summary>
		public void setClass(T data, string key)
		{
			_key = key;
			_data = data;
			save ();
		}

		private void save()
		{
			StringBuilder sb = new StringBuilder ();

			for (int i = 0; i < _field.Length; i++) {
				if (i > 0)
					sb.Append ("#s2#");
				sb.Append (_field[i].Name);
				sb.Append ("#s1#");
				// Convert.ToString gives each value's text form, using the current culture for
				// numbers.
				sb.Append ( Convert.ToString(_field[i].GetValue(_data)));
			}

			MD5Prefs.mSetString (_key, sb.ToString ());
		}
			
		public void load(string key, T defaultValue = null)
		{
			_key = key;
			_defaultValue = defaultValue;

			// Stored pairs are matched to fields by name: pairs with unknown names are skipped,
			// and fields with no pair keep their value in _data. With no stored key, _data becomes
			// the default, which is null when none was passed, so getClass then returns null.
			if (MD5Prefs.mHasKey (_key)) {
				string _string = MD5Prefs.mGetString (_key, string.Empty);
				if (_string != string.Empty) {
					string[] parseItem = Regex.Split (_string, "#s2#");
					for (int i = 0; i < parseItem.Length; i++) {
						string[] parseItem2 = Regex.Split (parseItem [i], "#s1#");
						for (int k = 0; k < _field.Length; k++) {
							if (parseItem2 [0] == _field [k].Name) {
								// The value used is the text between the first and second "#s1#",
								// so a value containing "#s1#" is cut short.
								standard.SetValue<T> (_data, parseItem2 [1], null, _field [k]);
							}
						}
					}
				}
			} else {
				_data = _defaultValue;
			}
		}

		public void delete()
		{
			// Memory returns to the default from the last load, which may be null.
			_data = _defaultValue;
			MD5Prefs.mDeleteKey (_key);
		}
	}

	/// <summary>
	/// Stores two entries. _key holds the records, each written as "name#s1#value" field pairs
	/// joined by "#s2#", with records joined by "#s3#"; _key + "key" holds the dictionary keys
	/// joined by "#s1#" in the same order. Keys "a" and "b" over a single field f give
	/// "f#s1#1#s3#f#s1#2" and "a#s1#b".
	/// </summary>
	public class mClassTable<T> where T : class, new()
	{
		private string _key =string.Empty;
		private Dictionary<string,T> _data;
		private FieldInfo [] _field;

		public mClassTable(string key){
			_key = key;
			_data = new Dictionary<string, T> ();
			_field = typeof(T).GetFields ();
		}

		public T this[string dataKey]
		{
			// A missing key returns null instead of throwing; the setter adds or replaces and
			// stores in both cases.
			get {
				if (_data.ContainsKey (dataKey)) {
					return _data [dataKey];
				}
				return null;
			}
			set {
				if (_data.ContainsKey (dataKey)) {
					_data [dataKey] = value;
				} else {
					_data.Add (dataKey, value);
				}
				save ();
			}
		}

		public void addItem(string dataKey, T item)
		{
			Debug.Log(dataKey);
			// Unlike the setter, Dictionary.Add throws ArgumentException when dataKey is already
			// present, and then nothing is saved.
			_data.Add (dataKey, item);
			save ();
		}

		public void removeItem(string dataKey)
		{
			// Removing an absent key still rewrites the stored data, and removing the last entry
			// deletes it through save.
			_data.Remove (dataKey);
			save ();
		}

		public bool containItem(string dataKey)
		{
			return _data.ContainsKey( dataKey );
		}

		private void save()
		{
			// An empty table deletes _key instead of writing empty strings. delete leaves _key +
			// "key" in place, but load checks only _key, so the table loads empty.
			if (_data.Count == 0) {
				delete ();
				return;
			}

			StringBuilder sb = new StringBuilder ();
			StringBuilder sbCon = new StringBuilder ();

			// Each key and each record is written with a leading separator, so both builders stay
			// aligned entry for entry; the first separator is cut below.
			foreach (string key in _data.Keys) {
				sb.Append ("#s1#");
				sb.Append (key);

				sbCon.Append ("#s3#");

				for (int i = 0; i < _field.Length; i++) {
					if (i > 0)
						sbCon.Append ("#s2#");
					sbCon.Append (_field [i].Name);
					sbCon.Append ("#s1#");
					sbCon.Append (Convert.ToString(_field[i].GetValue(_data[key])));
				}
			}

			if (sb.Length > 0)
				sb.Remove (0, "#s1#".Length);
			if (sbCon.Length > 0)
				sbCon.Remove (0, "#s3#".Length);

			string _string = sbCon.ToString ();
			Debug.Log (_string);

			MD5Prefs.mSetString (_key, _string);
			MD5Prefs.mSetString (_key+"key", sb.ToString ());

		}

		public void load()
		{	
			_data.Clear ();

			if (MD5Prefs.mHasKey (_key)) {

				// The keys are split first, and splitKey[i] is paired with the i-th record, which
				// holds only while both strings come from the same save.
				string _string = MD5Prefs.mGetString (_key + "key", string.Empty);

				string[] splitKey = Regex.Split (_string, "#s1#");

				_string = MD5Prefs.mGetString (_key, string.Empty);
				Debug.Log (_string);
				if (_string != string.Empty) {

					string[] splitTotal = Regex.Split (_string, "#s3#");

					for (int i = 0; i < splitTotal.Length; i++) {
						Debug.Log (splitTotal [i]);
						string[] parseItem = Regex.Split (splitTotal [i], "#s2#");
						T data = new T ();

						for (int k = 0; k < parseItem.Length; k++) {
							Debug.Log (parseItem [k]);
							string[] parseItem2 = Regex.Split (parseItem [k], "#s1#");
							for (int j = 0; j < _field.Length; j++) {
								if (parseItem2 [0] == _field [j].Name) {
									standard.SetValue<T> (data, parseItem2 [1], null, _field [j]);
								}
							}
						}
						_data.Add (splitKey [i], data);
					
					}
				}
			}
		}

		public void delete()
		{
			_data.Clear ();
			MD5Prefs.mDeleteKey (_key);
		}
	}

	/// <summary>
	/// Every setter stores a string under the hashed key, so the typed getters differ only in how
	/// they parse the decrypted text. For example, mGetInt on a key set by mSetString throws if
	/// that text is not a number.
	/// </summary>
	public class MD5Prefs : MonoBehaviour
	{
		private static string MD5HashFunc( string str )
		{
			StringBuilder sb = new StringBuilder ();
			// Non-ASCII characters in a key become '?' before hashing, so keys that differ only in
			// such characters share one entry; the result is 32 uppercase hex digits.
			byte[] str_Bytes = ASCIIEncoding.ASCII.GetBytes(str);
			byte[] encryptedBytes = (new MD5CryptoServiceProvider()).ComputeHash(str_Bytes);
			for (int i = 0; i < encryptedBytes.Length; i++) {
				sb.Append (encryptedBytes [i].ToString ("X2"));
			}             
			return sb.ToString (); 
		}

		public static void mSetString( string key , string value )
		{
			string md5Key = MD5HashFunc (key);
			string encryptValue = AES256Cipher.AES_encrypt (value);
			PlayerPrefs.SetString (md5Key, encryptValue);
		}

		public static string mGetString( string key , string defaultValue = "" )
		{
			string md5Key = MD5HashFunc (key);
			string resultValue = string.Empty;

			// mHasKey hashes the key again and checks PlayerPrefs, so the default is returned only
			// when nothing is stored, not when the stored string is empty.
			if (mHasKey(key)) {
				string value = PlayerPrefs.GetString (md5Key);
				resultValue = AES256Cipher.AES_decrypt (value);
			} else {
				resultValue = defaultValue;
			}

			return resultValue; 
		}
			
		public static void mSetInt( string key , int value )
		{
			string md5Key = MD5HashFunc (key);
			string encryptValue = AES256Cipher.AES_encrypt (value.ToString ());
			PlayerPrefs.SetString (md5Key, encryptValue);
		}

		public static int mGetInt( string key , int defaultValue = 0 )
		{
			string md5Key = MD5HashFunc (key);
			int resultValue = 0;

			if (mHasKey(key)) {
				string value = PlayerPrefs.GetString (md5Key);
				resultValue = int.Parse(AES256Cipher.AES_decrypt (value));
			} else {
				resultValue = defaultValue;
			}

			return resultValue; 
		}

		public static void mSetFloat( string key , float value )
		{
			string md5Key = MD5HashFunc (key);
			string encryptValue = AES256Cipher.AES_encrypt (value.ToString (CultureInfo.InvariantCulture));
			PlayerPrefs.SetString (md5Key, encryptValue);
		}

		public static float mGetFloat( string key , float defaultValue = 0 )
		{
			string md5Key = MD5HashFunc (key);
			float resultValue = 0;

			if (mHasKey(key)) {
				string value = PlayerPrefs.GetString (md5Key);
				// Read in the invariant culture, as mSetFloat writes it, so a change of the device's
				// decimal separator still reads it.
				resultValue = float.Parse(AES256Cipher.AES_decrypt (value), CultureInfo.InvariantCulture);
			} else {
				resultValue = defaultValue;
			}

			return resultValue; 
		}

		public static void mSetBool( string key , bool value )
		{
			string md5Key = MD5HashFunc (key);
			string encryptValue = AES256Cipher.AES_encrypt (value.ToString ());
			PlayerPrefs.SetString (md5Key, encryptValue);
		}

		public static bool mGetBool( string key , bool defaultValue = false )
		{
			string md5Key = MD5HashFunc (key);
			bool resultValue = false;

			if (mHasKey(key)) {
				string value = PlayerPrefs.GetString (md5Key);
				// bool.Parse reads the "True" or "False" that bool.ToString wrote in mSetBool.
				resultValue = bool.Parse(AES256Cipher.AES_decrypt (value));
			} else {
				resultValue = defaultValue;
			}

			return resultValue; 
		}

		public static void mSetList<T> ( string key , List<T> value )
		{
			string md5Key = MD5HashFunc (key);
			StringBuilder sBuilder = new StringBuilder ();
			foreach (T data in value) {
				// Every item is followed by a comma, so [1,2] is stored as "1,2,"; mGetList
				// therefore drops the last split piece. Items containing commas would split apart;
				// numbers are written in the invariant culture, so a decimal comma never appears.
				sBuilder.Append (Convert.ToString (data, CultureInfo.InvariantCulture)).Append (',');
			}

			string encryptValue = AES256Cipher.AES_encrypt (sBuilder.ToString());
			PlayerPrefs.SetString (md5Key, encryptValue);
		}

		public static List<T> mGetList<T> ( string key, List<T> defaultValue )
		{
			string md5Key = MD5HashFunc (key);
			List<T> resultValue = new List<T> ();

			if (mHasKey (key)) {
				string value = AES256Cipher.AES_decrypt (PlayerPrefs.GetString (md5Key));
				string[] data = value.Split (',');
				// The bound skips the last piece, which is the empty text after the trailing
				// comma. An empty list is stored as "" and splits into one piece, giving an empty
				// result.
				for( int i = 0; i < data.Length -1 ; i++ ) {
					resultValue.Add( (T)Convert.ChangeType( data[i], typeof(T), CultureInfo.InvariantCulture ));
				}
			} else {
				resultValue = defaultValue;
			}

			return resultValue;
		}

		public static void mSetDictionary<T,G>( string key , Dictionary<T,G> value )
		{
			string md5Key = MD5HashFunc (key);
			StringBuilder sBuilder = new StringBuilder ();
			foreach (KeyValuePair<T,G> data in value) {
				sBuilder.Append (data.Key).Append(':').Append (data.Value).Append (',');
			}
			// Only trailing commas are trimmed, so a:1 and b:2 store "a:1,b:2", and an empty
			// dictionary stores "".
			string temp = (sBuilder.ToString ()).TrimEnd (new char[]{ ',' });
			string encryptValue = AES256Cipher.AES_encrypt (temp.ToString());
			PlayerPrefs.SetString (md5Key, encryptValue);
		}

		public static Dictionary<T,G> mGetDictionary<T,G>( string key, Dictionary<T,G> defaultValue )
		{
			string md5Key = MD5HashFunc (key);
			Dictionary<T,G>resultValue = new Dictionary<T, G>();

			if (mHasKey (key)) {
				string values = AES256Cipher.AES_decrypt (PlayerPrefs.GetString (md5Key));
				// Splitting on both ':' and ',' turns "a:1,b:2" into a,1,b,2, which are then read in
				// pairs; an empty value keeps its place, and keys or values containing those
				// characters break the pairing.
				string[] data = values == string.Empty ? new string[0] : values.Split ( new char[]{ ':' , ',' } );
				for( int i = 0; i < data.Length ; i = i + 2 ) {
					T _key = (T)Convert.ChangeType( data[i], typeof(T));
					G _value = (G)Convert.ChangeType( data[i+1], typeof(G));
					// Indexer assignment lets a repeated key overwrite the earlier value instead
					// of throwing as Add would.
					resultValue[_key] = _value;
				}
			} else {
				resultValue = defaultValue;
			}

			return resultValue;
		}

		public static bool mHasKey( string key )
		{
			string md5Key = MD5HashFunc (key);
			return PlayerPrefs.HasKey (md5Key);
		}


		public static void mDeleteKey( string key )
		{
			string md5Key = MD5HashFunc (key);
			PlayerPrefs.DeleteKey (md5Key);
		}

		public static void mDeleteAll()
		{
			// Clears every PlayerPrefs entry, including those written without MD5Prefs.
			PlayerPrefs.DeleteAll ();
		}

	}
}

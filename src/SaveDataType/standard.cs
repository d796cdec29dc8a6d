/*
 * Provides a reflection helper that converts a value to a property's or field's declared type and
 * assigns it. Also provides four wrappers that each tie one bool, string, int or float to an
 * MD5Prefs key. A wrapper is built with its key and reads the saved value or a default in load.
 * Setting data writes through only when the value changes, and delete restores the default and
 * removes the key. A bool is stored as 0 or 1, a float as invariant-culture text.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Globalization;
using SaveDataType;

namespace SaveDataType
{
    public class standard
    {
        public const string nullStr = "#null#";
        public const string splitStr1 = "#s1#";
        public const string splitStr2 = "#s2#";
        public const string splitStr3 = "#s3#";
        public const string splitStr4 = "#s4#";

        #region 내부 함수

        /// <summary>
        /// Handles pi and fi independently, so both are assigned if both are given. The type is
        /// chosen by exact match: enums, nullables and other types fall to the logging branch and
        /// are left unset. Convert parses strings in the current culture and throws if the text
        /// doesn't fit, as with "abc" into an int.
        /// </summary>
        public static void SetValue<T>(T t, object value, PropertyInfo pi, FieldInfo fi) where T : class, new()
        {
            if (pi != null)
            {
                if (pi.PropertyType == typeof(string))
                {
                    // Strings are assigned as given, without conversion.
                    pi.SetValue(t, value, null);
                }
                else if (pi.PropertyType == typeof(int))
                {
                    pi.SetValue(t, Convert.ToInt32(value), null);
                }
                else if (pi.PropertyType == typeof(bool))
                {
                    pi.SetValue(t, Convert.ToBoolean(value), null);
                }
                else if (pi.PropertyType == typeof(float))
                {
                    pi.SetValue(t, Convert.ToSingle(value), null);
                }
                else if (pi.PropertyType == typeof(short))
                {
                    pi.SetValue(t, Convert.ToInt16(value), null);
                }
                else if (pi.PropertyType == typeof(long))
                {
                    pi.SetValue(t, Convert.ToInt64(value), null);
                }
                else if (pi.PropertyType == typeof(ushort))
                {
                    pi.SetValue(t, Convert.ToUInt16(value), null);
                }
                else if (pi.PropertyType == typeof(uint))
                {
                    pi.SetValue(t, Convert.ToUInt32(value), null);
                }
                else if (pi.PropertyType == typeof(ulong))
                {
                    pi.SetValue(t, Convert.ToUInt64(value), null);
                }
                else if (pi.PropertyType == typeof(byte))
                {
                    pi.SetValue(t, Convert.ToByte(value), null);
                }
                else if (pi.PropertyType == typeof(char))
                {
                    pi.SetValue(t, Convert.ToChar(value), null);
                }
                else if (pi.PropertyType == typeof(DateTime))
                {
                    pi.SetValue(t, Convert.ToDateTime(value), null);
                }
                else if (pi.PropertyType == typeof(decimal))
                {
                    pi.SetValue(t, Convert.ToDecimal(value), null);
                }
                else if (pi.PropertyType == typeof(double))
                {
                    pi.SetValue(t, Convert.ToDouble(value), null);
                }
                else if (pi.PropertyType == typeof(sbyte))
                {
                    pi.SetValue(t, Convert.ToSByte(value), null);
                }
                else
                {
                    UnityEngine.Debug.LogError("XmlParser: Property of type [" + pi.PropertyType.ToString() + "] not supported");
                }
            }

            if (fi != null)
            {
                if (fi.FieldType == typeof(string))
                {
                    fi.SetValue(t, value);
                }
                else if (fi.FieldType == typeof(int))
                {
                    fi.SetValue(t, Convert.ToInt32(value));
                }
                else if (fi.FieldType == typeof(bool))
                {
                    fi.SetValue(t, Convert.ToBoolean(value));
                }
                else if (fi.FieldType == typeof(float))
                {
                    fi.SetValue(t, Convert.ToSingle(value));
                }
                else if (fi.FieldType == typeof(short))
                {
                    fi.SetValue(t, Convert.ToInt16(value));
                }
                else if (fi.FieldType == typeof(long))
                {
                    fi.SetValue(t, Convert.ToInt64(value));
                }
                else if (fi.FieldType == typeof(ushort))
                {
                    fi.SetValue(t, Convert.ToUInt16(value));
                }
                else if (fi.FieldType == typeof(uint))
                {
                    fi.SetValue(t, Convert.ToUInt32(value));
                }
                else if (fi.FieldType == typeof(ulong))
                {
                    fi.SetValue(t, Convert.ToUInt64(value));
                }
                else if (fi.FieldType == typeof(byte))
                {
                    fi.SetValue(t, Convert.ToByte(value));
                }
                else if (fi.FieldType == typeof(char))
                {
                    fi.SetValue(t, Convert.ToChar(value));
                }
                else if (fi.FieldType == typeof(DateTime))
                {
                    fi.SetValue(t, Convert.ToDateTime(value));
                }
                else if (fi.FieldType == typeof(decimal))
                {
                    fi.SetValue(t, Convert.ToDecimal(value));
                }
                else if (fi.FieldType == typeof(double))
                {
                    fi.SetValue(t, Convert.ToDouble(value));
                }
                else if (fi.FieldType == typeof(sbyte))
                {
                    fi.SetValue(t, Convert.ToSByte(value));
                }
                else
                {
                    UnityEngine.Debug.LogError("XmlParser: Field of type [" + fi.FieldType.ToString() + "] not supported");
                }
            }
        }

        #endregion 내부 함수
    }

    public class mBool
    {
        #region 데이터 처리

        bool _data;
        bool _defaultValue;
        string _key = string.Empty;

        /// <summary>
        /// A write happens only when the value actually changes. Before load the value is false.
        /// </summary>
        public bool data { get { return _data; } set { if (_data != value) { _data = value; save(); } } }

        #endregion 데이터 처리

        #region 생성자

        public mBool(string key)
        {
            _key = key;
        }

        #endregion 생성자

        #region 내부 함수

        void save()
        {
            MD5Prefs.mSetInt(_key, _data == false ? 0 : 1);
        }

        /// <summary>
        /// The default is remembered for delete. A saved int above zero reads as true, and anything
        /// else as false.
        /// </summary>
        public void load(bool defaultValue = false)
        {
            _defaultValue = defaultValue;
            if (MD5Prefs.mHasKey(_key))
            {
                _data = MD5Prefs.mGetInt(_key, 0) > 0 ? true : false;
            }
            else
            {
                _data = _defaultValue;
            }
        }

        /// <summary>
        /// Resets memory to the load default and removes the saved key, so the next load also
        /// yields the default.
        /// </summary>
        public void delete()
        {
            _data = _defaultValue;
            MD5Prefs.mDeleteKey(_key);
        }

        #endregion 내부 함수
    }

    public class mString
    {
        #region 데이터 처리

        string _key = string.Empty;
        string _data = string.Empty;
        string _defaultValue = string.Empty;

        /// <summary>
        /// A write happens only when the text actually changes.
        /// </summary>
        public string data { get { return _data; } set { if (_data != value) { _data = value; save(); } } }

        #endregion 데이터 처리

        #region 생성자

        public mString(string key)
        {
            _key = key; _data = string.Empty;
        }

        #endregion 생성자

        #region 내부 함수

        void save()
        {
            MD5Prefs.mSetString(_key, _data);
        }

        /// <summary>
        /// A missing key yields the default passed here, with an empty string as the parameter
        /// default.
        /// </summary>
        public void load(string defaultValue = "")
        {
            _defaultValue = defaultValue;
            if (MD5Prefs.mHasKey(_key))
            {
                _data = MD5Prefs.mGetString(_key, string.Empty);
            }
            else
            {
                _data = _defaultValue;
            }
        }

        public void delete()
        {
            _data = _defaultValue;
            MD5Prefs.mDeleteKey(_key);
        }

        #endregion 내부 함수
    }

    public class mInt
    {
        #region 데이터 처리

        string _key = string.Empty;
        /// <summary>
        /// -1 until load supplies a stored or default value.
        /// </summary>
        int _data = -1;
        int _defaultValue = -1;
        /// <summary>
        /// When switched off by setIsSave, changes to data stay in memory only. Switching it back
        /// on saves nothing until the next change.
        /// </summary>
        bool _isSave = true;

        public int data { get { return _data; } set { if (_data != value) { _data = value; if (_isSave)save(); } } }

        #endregion 데이터 처리

        #region 생성자

        public mInt(string key)
        {
            _key = key; _data = -1;
        }

        #endregion 생성자

        #region 내부 함수

        public void setIsSave(bool isSave)
        {
            _isSave = isSave;
        }

        void save()
        {
            MD5Prefs.mSetInt(_key, _data);
        }

        /// <summary>
        /// A missing key yields the default, -1 unless given. A present key's stored int is used as
        /// is.
        /// </summary>
        public void load(int defaultValue = -1)
        {
            _defaultValue = defaultValue;
            if (MD5Prefs.mHasKey(_key))
            {
                _data = MD5Prefs.mGetInt(_key, 0);
            }
            else
            {
                _data = _defaultValue;
            }
        }

        public void delete()
        {
            _data = _defaultValue;
            MD5Prefs.mDeleteKey(_key);
            Debug.Log("key : " + _key + " / data : " + _data);
        }

        #endregion 내부 함수
    }

    public class mFloat
    {
        #region 데이터 처리

        string _key = string.Empty;
        float _data = -1f;
        float _defaultValue = -1f;

        /// <summary>
        /// Exact float comparison; any change at all triggers a save.
        /// </summary>
        public float data { get { return _data; } set { if (_data != value) { _data = value; save(); } } }

        #endregion 데이터 처리

        #region 생성자

        public mFloat(string key) { _key = key; _data = -1f; }

        #endregion 생성자

        #region 내부 함수

        void save()
        {
            // Stored as text in the invariant culture's number format, and parsed back the same
            // way, so a change of the device's decimal separator still loads it.
            MD5Prefs.mSetString(_key, _data.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Parses the stored text in the invariant culture, matching save. Text that isn't a number
        /// makes float.Parse throw.
        /// </summary>
        public void load(float defaultValue = -1f)
        {
            _defaultValue = defaultValue;
            if (MD5Prefs.mHasKey(_key))
            {
                _data = float.Parse(MD5Prefs.mGetString(_key, string.Empty), CultureInfo.InvariantCulture);
            }
            else
            {
                _data = _defaultValue;
            }
        }

        /// <summary>
        /// Resets memory to the load default and removes the saved key.
        /// </summary>
        public void delete()
        {
            _data = _defaultValue;
            MD5Prefs.mDeleteKey(_key);
        }

        #endregion 내부 함수
    }
}

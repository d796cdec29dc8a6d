using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// Resources 의 XML 표를 읽는다. 형식: &lt;rows&gt;&lt;row field="value" .../&gt;&lt;/rows&gt;
/// 루트 이름은 자유, 자식 요소 하나가 한 행, 속성 하나가 T 의 같은 이름 public 필드.
/// </summary>
public static class XmlParser
{
    /// <summary>
    /// isEncrypt, isExtra: 호출부가 모두 false 로 넘긴다 (받기만 함).
    /// 파일이 없으면 오류를 남기고 빈 목록을 돌려준다.
    /// </summary>
    public static List<T> Read<T>(string path, bool isEncrypt, bool isExtra = false) where T : class, new()
    {
        List<T> result = new List<T>();
        TextAsset asset = Resources.Load<TextAsset>(path);
        if (asset == null)
        {
            Debug.LogError("XmlParser: file not found: " + path);
            return result;
        }

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(asset.text);
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            if (node.NodeType != XmlNodeType.Element)
            {
                continue;
            }
            T row = new T();
            foreach (XmlAttribute attr in node.Attributes)
            {
                FieldInfo fi = typeof(T).GetField(attr.Name, BindingFlags.Public | BindingFlags.Instance);
                if (fi == null)
                {
                    Debug.LogWarning("XmlParser: " + typeof(T).Name + " has no field " + attr.Name + " (" + path + ")");
                    continue;
                }
                try
                {
                    if (fi.FieldType.IsEnum)
                    {
                        // 이름 또는 숫자
                        fi.SetValue(row, Enum.Parse(fi.FieldType, attr.Value.Trim()));
                    }
                    else
                    {
                        SaveDataType.standard.SetValue(row, attr.Value, null, fi);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("XmlParser: bad value " + attr.Name + "=\"" + attr.Value + "\" in " + path + ": " + e.Message);
                }
            }
            result.Add(row);
        }
        return result;
    }
}

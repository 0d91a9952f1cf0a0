#region Imports

using System;
using System.Globalization;
using System.Xml;

#endregion Imports

/// <summary>
/// 读写 XML 属性值：缺少或无法解析的属性取默认值，等于默认值的属性不写出。
/// </summary>
[Marked]
internal static class AttributeReader
{
    /// <summary>
    /// 读取属性值并转换为默认值的类型（bool、int、string 等）。
    /// </summary>
    /// <param name="element">元素。</param>
    /// <param name="name">属性名。</param>
    /// <param name="defaultValue">属性缺少或无法解析时的值。</param>
    /// <returns>属性值。</returns>
    public static T TryParseFunction<T>(XmlElement element, string name, T defaultValue)
    {
        if (element == null || !element.HasAttribute(name))
        {
            return defaultValue;
        }
        string text = element.GetAttribute(name);
        try
        {
            if (typeof(T) == typeof(bool))
            {
                return (T)(object)XmlConvert.ToBoolean(text.Trim());
            }
            return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
        }
        catch (FormatException)
        {
            return defaultValue;
        }
        catch (OverflowException)
        {
            return defaultValue;
        }
    }

    public static T Read<T>(XmlElement element, string name, T defaultValue) => TryParseFunction(element, name, defaultValue);

    public static bool GetBool(XmlElement element, string name, bool defaultValue) => TryParseFunction(element, name, defaultValue);

    public static bool GetBooleanAttribute(this XmlElement element, string name, bool defaultValue) => TryParseFunction(element, name, defaultValue);

    public static int GetIntegerAttribute(this XmlElement element, string name, int defaultValue) => TryParseFunction(element, name, defaultValue);

    /// <summary>
    /// 读取字符串属性；缺少时为 null。
    /// </summary>
    public static string ReadString(XmlElement element, string name) => TryParseFunction(element, name, (string)null);

    /// <summary>
    /// 写出属性值；值等于默认值时不写。
    /// </summary>
    /// <param name="writer">XML 写入器。</param>
    /// <param name="name">属性名。</param>
    /// <param name="value">值。</param>
    /// <param name="defaultValue">默认值。</param>
    public static void TryWriteFunction<T>(XmlWriter writer, string name, T value, T defaultValue)
    {
        if (Equals(value, defaultValue))
        {
            return;
        }
        writer.WriteAttributeString(name, value is bool flag ? XmlConvert.ToString(flag) : Convert.ToString(value, CultureInfo.InvariantCulture));
    }

    public static void WriteBooleanAttribute(this XmlWriter writer, string name, bool value, bool defaultValue) => TryWriteFunction(writer, name, value, defaultValue);

    public static void WriteIntegerAttribute(this XmlWriter writer, string name, int value, int defaultValue) => TryWriteFunction(writer, name, value, defaultValue);

    /// <summary>
    /// 总是写出整数属性。
    /// </summary>
    public static void WriteIntegerAttribute(this XmlWriter writer, string name, int value)
    {
        writer.WriteAttributeString(name, XmlConvert.ToString(value));
    }

    /// <summary>
    /// 新建根元素并加入文档。
    /// </summary>
    /// <param name="document">文档。</param>
    /// <param name="name">元素名。</param>
    /// <returns>新的根元素。</returns>
    public static XmlElement CreateRootElement(XmlDocument document, string name)
    {
        XmlElement element = document.CreateElement(name);
        document.AppendChild(element);
        return element;
    }

    /// <summary>
    /// 找出设置写下的元素：XmlSerializer 把 WriteXml 写的元素包在它自己的元素里，也可以是根元素本身。
    /// </summary>
    /// <param name="document">文档。</param>
    /// <param name="name">元素名。</param>
    /// <returns>元素；没有时为 null。</returns>
    public static XmlElement FindSettingsElement(XmlDocument document, string name)
    {
        return (document.SelectSingleNode("*/" + name) ?? document.SelectSingleNode(name)) as XmlElement;
    }
}

/// <summary>
/// 词典包中文件地址的编码方式（定义的 pass 属性）。
/// </summary>
internal enum ConfigurationEncodingType
{
    Default,
    EnableMSItsEncoding,
    EnableItsEncoding
}

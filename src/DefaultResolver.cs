#region Imports

using System;
using System.Net;
using System.Xml;

#endregion Imports

/// <summary>
/// 样式表中的 xsl:include、document() 等不取外部资源：词典包的规则只读词条本身。
/// </summary>
internal sealed class DefaultResolver : XmlResolver
{
    public override ICredentials Credentials { set { } }

    public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn) =>
        throw new XmlException("不允许引用外部资源：" + absoluteUri);
}

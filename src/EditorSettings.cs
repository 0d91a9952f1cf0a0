using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

sealed class EditorSettings : CDataObject, IXmlSerializable
{
	public EditorSettings()
	{
		this.ClearBeforePaste(true);
		this.CustomMaps(true);
		this.Highlight(true);
		this.MarkAmbiguous(true);
		this.Compatibility(true);
		this.LineNumbers(true);
		this.SyncScroll(true);
		this.ExtendedChars(true);
		this.HighlightTraditional(StringTable.GetString(1483903815));
		this.HighlightSimplified(StringTable.GetString(1483903784));
	}

	public bool MarkAmbiguous()
	{
		return this.bIsCloseToTray;
	}

	public void MarkAmbiguous(bool a)
	{
		this.bIsCloseToTray = a;
	}

	public bool MarkConverted()
	{
		return this.bLayoutFloat;
	}

	public void MarkConverted(bool a)
	{
		this.bLayoutFloat = a;
	}

	public int Direction()
	{
		return this.nOutlinePanelWidth;
	}

	public void Direction(int a)
	{
		this.nOutlinePanelWidth = a;
	}

	public bool ClearBeforePaste()
	{
		return this.bIsStatusbarVisible;
	}

	public void ClearBeforePaste(bool a)
	{
		this.bIsStatusbarVisible = a;
	}

	public bool CopyResult()
	{
		return this.bIsLinenumberVisible;
	}

	public void CopyResult(bool a)
	{
		this.bIsLinenumberVisible = a;
	}

	public bool CustomMaps()
	{
		return this.bIsOutlinePanelVisible;
	}

	public void CustomMaps(bool a)
	{
		this.bIsOutlinePanelVisible = a;
	}

	public bool ExtendedChars()
	{
		return this.bIsWordWrap;
	}

	public void ExtendedChars(bool a)
	{
		this.bIsWordWrap = a;
	}

	public bool Highlight()
	{
		return this.bMinimizeToTray;
	}

	public void Highlight(bool a)
	{
		this.bMinimizeToTray = a;
	}

	public bool Compatibility()
	{
		return this.bIsSaveFormWindowPlacement;
	}

	public void Compatibility(bool a)
	{
		this.bIsSaveFormWindowPlacement = a;
	}

	public bool SyncScroll()
	{
		return this.bIsPortableAppData;
	}

	public void SyncScroll(bool a)
	{
		this.bIsPortableAppData = a;
	}

	public string HighlightTraditional()
	{
		return this.strMainFormFileName;
	}

	public void HighlightTraditional(string a)
	{
		this.strMainFormFileName = a;
	}

	public string HighlightSimplified()
	{
		return this.strPassword;
	}

	public void HighlightSimplified(string a)
	{
		this.strPassword = a;
	}

	public bool Protect()
	{
		return this.bIsUseCrypto;
	}

	public void Protect(bool a)
	{
		this.bIsUseCrypto = a;
	}

	public char ProtectStart()
	{
		return this.bypCryptoKey;
	}

	public void ProtectStart(char a)
	{
		this.bypCryptoKey = a;
	}

	public char ProtectEnd()
	{
		return this.bypSignalString;
	}

	public void ProtectEnd(char a)
	{
		this.bypSignalString = a;
	}

	public bool VariantKeys()
	{
		return this.bIsHyperlinkCurrentFolderFirst;
	}

	public void VariantKeys(bool a)
	{
		this.bIsHyperlinkCurrentFolderFirst = a;
	}

	public bool LineNumbers()
	{
		return this.bIsShowCleckToCopyTip;
	}

	public void LineNumbers(bool a)
	{
		this.bIsShowCleckToCopyTip = a;
	}

	public string RootName()
	{
		return StringTable.GetString(1483903801);
	}

	XmlSchema IXmlSerializable.GetSchema()
	{
		return null;
	}

	void IXmlSerializable.ReadXml(XmlReader r)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		xmlDocument.Load(r);

		XmlElement xmlElement = xmlDocument.SelectSingleNode(RootName()) as XmlElement;
		if (xmlElement == null)
		{
			return;
		}
		this.Direction(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483903760), 0));
		this.CopyResult(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904234), false));
		this.ClearBeforePaste(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904199), true));
		this.CustomMaps(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904222), true));
		this.MarkConverted(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904180), false));
		this.Highlight(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904139), true));
		this.MarkAmbiguous(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904097), true));
		this.Compatibility(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904071), true));
		this.LineNumbers(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904081), true));
		this.SyncScroll(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904042), true));
		this.ExtendedChars(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904006), true));
		this.HighlightTraditional(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904022), StringTable.GetString(1483903815)));
		this.HighlightSimplified(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904495), StringTable.GetString(1483903784)));
		this.Protect(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904452), false));
		this.ProtectStart((char) AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904475), 0));
		this.ProtectEnd((char) AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904436), 0));
		this.VariantKeys(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904387), false));
	}

	void IXmlSerializable.WriteXml(XmlWriter w)
	{
		w.WriteStartElement(RootName());
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483903760), this.Direction(), 0);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904234), this.CopyResult(), false);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904199), this.ClearBeforePaste(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904222), this.CustomMaps(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904180), this.MarkConverted(), false);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904139), this.Highlight(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904097), this.MarkAmbiguous(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904071), this.Compatibility(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904042), this.SyncScroll(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904081), this.LineNumbers(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904006), this.ExtendedChars(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904022), this.HighlightTraditional(), StringTable.GetString(1483903815));
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904495), this.HighlightSimplified(), StringTable.GetString(1483903784));
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904452), this.Protect(), false);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904475), (int) this.ProtectStart(), 0);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904436), (int) this.ProtectEnd(), 0);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904387), this.VariantKeys(), false);

		w.WriteEndElement();
	}

	private int nOutlinePanelWidth;

	private bool bIsWordWrap;

	private bool bMinimizeToTray;

	private bool bIsCloseToTray;

	private bool bIsSaveFormWindowPlacement;

	private bool bIsPortableAppData;

	private bool bIsShowCleckToCopyTip;

	private bool bIsStatusbarVisible;

	private bool bIsLinenumberVisible;

	private bool bIsOutlinePanelVisible;

	private bool bIsHyperlinkCurrentFolderFirst;

	private string strMainFormFileName;

	private bool bIsUseCrypto;

	private string strPassword;

	private char bypCryptoKey;

	private char bypSignalString;

	private bool bLayoutFloat;
}

using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

sealed class EditorSettings : CDataObject, IXmlSerializable
{
	public EditorSettings()
	{
		this.AutoIndent2(true);
		this.ShowLineNumbers2(true);
		this.ShowSpaces2(true);
		this.ShowFoldMargin2(true);
		this.HighlightSyntax2(true);
		this.ShowIndentGuides2(true);
		this.AllowDrop2(true);
		this.ShowCaretLine2(true);
		this.FontName2(StringTable.GetString(1483903815));
		this.ThemeName2(StringTable.GetString(1483903784));
	}

	public bool ShowFoldMargin2()
	{
		return this.bIsCloseToTray;
	}

	public void ShowFoldMargin2(bool a)
	{
		this.bIsCloseToTray = a;
	}

	public bool ReadOnly2()
	{
		return this.bLayoutFloat;
	}

	public void ReadOnly2(bool a)
	{
		this.bLayoutFloat = a;
	}

	public int TabWidth2()
	{
		return this.nOutlinePanelWidth;
	}

	public void TabWidth2(int a)
	{
		this.nOutlinePanelWidth = a;
	}

	public bool AutoIndent2()
	{
		return this.bIsStatusbarVisible;
	}

	public void AutoIndent2(bool a)
	{
		this.bIsStatusbarVisible = a;
	}

	public bool WordWrap2()
	{
		return this.bIsLinenumberVisible;
	}

	public void WordWrap2(bool a)
	{
		this.bIsLinenumberVisible = a;
	}

	public bool ShowLineNumbers2()
	{
		return this.bIsOutlinePanelVisible;
	}

	public void ShowLineNumbers2(bool a)
	{
		this.bIsOutlinePanelVisible = a;
	}

	public bool ShowCaretLine2()
	{
		return this.bIsWordWrap;
	}

	public void ShowCaretLine2(bool a)
	{
		this.bIsWordWrap = a;
	}

	public bool ShowSpaces2()
	{
		return this.bMinimizeToTray;
	}

	public void ShowSpaces2(bool a)
	{
		this.bMinimizeToTray = a;
	}

	public bool HighlightSyntax2()
	{
		return this.bIsSaveFormWindowPlacement;
	}

	public void HighlightSyntax2(bool a)
	{
		this.bIsSaveFormWindowPlacement = a;
	}

	public bool AllowDrop2()
	{
		return this.bIsPortableAppData;
	}

	public void AllowDrop2(bool a)
	{
		this.bIsPortableAppData = a;
	}

	public string FontName2()
	{
		return this.strMainFormFileName;
	}

	public void FontName2(string a)
	{
		this.strMainFormFileName = a;
	}

	public string ThemeName2()
	{
		return this.strPassword;
	}

	public void ThemeName2(string a)
	{
		this.strPassword = a;
	}

	public bool UseTabs2()
	{
		return this.bIsUseCrypto;
	}

	public void UseTabs2(bool a)
	{
		this.bIsUseCrypto = a;
	}

	public char FirstDelimiter2()
	{
		return this.bypCryptoKey;
	}

	public void FirstDelimiter2(char a)
	{
		this.bypCryptoKey = a;
	}

	public char SecondDelimiter2()
	{
		return this.bypSignalString;
	}

	public void SecondDelimiter2(char a)
	{
		this.bypSignalString = a;
	}

	public bool AutoSave2()
	{
		return this.bIsHyperlinkCurrentFolderFirst;
	}

	public void AutoSave2(bool a)
	{
		this.bIsHyperlinkCurrentFolderFirst = a;
	}

	public bool ShowIndentGuides2()
	{
		return this.bIsShowCleckToCopyTip;
	}

	public void ShowIndentGuides2(bool a)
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
		this.TabWidth2(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483903760), 0));
		this.WordWrap2(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904234), false));
		this.AutoIndent2(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904199), true));
		this.ShowLineNumbers2(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904222), true));
		this.ReadOnly2(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904180), false));
		this.ShowSpaces2(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904139), true));
		this.ShowFoldMargin2(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904097), true));
		this.HighlightSyntax2(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904071), true));
		this.ShowIndentGuides2(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904081), true));
		this.AllowDrop2(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904042), true));
		this.ShowCaretLine2(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904006), true));
		this.FontName2(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904022), StringTable.GetString(1483903815)));
		this.ThemeName2(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904495), StringTable.GetString(1483903784)));
		this.UseTabs2(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904452), false));
		this.FirstDelimiter2((char) AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904475), 0));
		this.SecondDelimiter2((char) AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904436), 0));
		this.AutoSave2(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904387), false));
	}

	void IXmlSerializable.WriteXml(XmlWriter w)
	{
		w.WriteStartElement(RootName());
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483903760), this.TabWidth2(), 0);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904234), this.WordWrap2(), false);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904199), this.AutoIndent2(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904222), this.ShowLineNumbers2(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904180), this.ReadOnly2(), false);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904139), this.ShowSpaces2(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904097), this.ShowFoldMargin2(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904071), this.HighlightSyntax2(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904042), this.AllowDrop2(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904081), this.ShowIndentGuides2(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904006), this.ShowCaretLine2(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904022), this.FontName2(), StringTable.GetString(1483903815));
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904495), this.ThemeName2(), StringTable.GetString(1483903784));
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904452), this.UseTabs2(), false);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904475), (int) this.FirstDelimiter2(), 0);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904436), (int) this.SecondDelimiter2(), 0);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904387), this.AutoSave2(), false);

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

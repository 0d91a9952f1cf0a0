/*
 * Keeps the editor's option switches, two highlight strings and the protect delimiters, and turns
 * them into attributes of one XML element and back. The constructor, ReadXml and WriteXml agree on
 * every setting's default, and ReadXml and WriteXml use the same StringTable key for each
 * attribute. A new setting therefore needs one key and one default added in all three places.
 * ReadXml changes nothing when the element is missing.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

sealed class EditorSettings : CDataObject, IXmlSerializable
{
	public EditorSettings()
	{
		// Only settings whose default is true or a string are set here. The rest keep the field
		// defaults false, 0 and '\0', the same values ReadXml and WriteXml give them as defaults.
		this.ClearBeforePaste(true);
		this.CustomMaps(true);
		this.Highlight(true);
		this.MarkAmbiguous(true);
		this.Compatibility(true);
		this.LineNumbers(true);
		this.SyncScroll(true);
		this.ExtendedChars(true);
		// Each highlight default uses the same StringTable key that ReadXml and WriteXml pass for
		// that setting, so changing one key means changing all three places.
		this.HighlightTraditional(StringTable.GetString(1483903815));
		this.HighlightSimplified(StringTable.GetString(1483903784));
	}

	public bool MarkAmbiguous()
	{
		return this.markAmbiguous;
	}

	public void MarkAmbiguous(bool a)
	{
		this.markAmbiguous = a;
	}

	public bool MarkConverted()
	{
		return this.markConverted;
	}

	public void MarkConverted(bool a)
	{
		this.markConverted = a;
	}

	public int Direction()
	{
		return this.direction;
	}

	public void Direction(int a)
	{
		this.direction = a;
	}

	public bool ClearBeforePaste()
	{
		return this.clearBeforePaste;
	}

	public void ClearBeforePaste(bool a)
	{
		this.clearBeforePaste = a;
	}

	public bool CopyResult()
	{
		return this.copyResult;
	}

	public void CopyResult(bool a)
	{
		this.copyResult = a;
	}

	public bool CustomMaps()
	{
		return this.customMaps;
	}

	public void CustomMaps(bool a)
	{
		this.customMaps = a;
	}

	public bool ExtendedChars()
	{
		return this.extendedChars;
	}

	public void ExtendedChars(bool a)
	{
		this.extendedChars = a;
	}

	public bool Highlight()
	{
		return this.highlight;
	}

	public void Highlight(bool a)
	{
		this.highlight = a;
	}

	public bool Compatibility()
	{
		return this.compatibility;
	}

	public void Compatibility(bool a)
	{
		this.compatibility = a;
	}

	public bool SyncScroll()
	{
		return this.syncScroll;
	}

	public void SyncScroll(bool a)
	{
		this.syncScroll = a;
	}

	public string HighlightTraditional()
	{
		return this.highlightTraditional;
	}

	public void HighlightTraditional(string a)
	{
		this.highlightTraditional = a;
	}

	public string HighlightSimplified()
	{
		return this.highlightSimplified;
	}

	public void HighlightSimplified(string a)
	{
		this.highlightSimplified = a;
	}

	/// <summary>
	/// Protect and its two delimiter characters are independent fields, and nothing here requires
	/// the delimiters to be set when Protect is true.
	/// </summary>
	public bool Protect()
	{
		return this.protect;
	}

	public void Protect(bool a)
	{
		this.protect = a;
	}

	public char ProtectStart()
	{
		return this.protectStart;
	}

	public void ProtectStart(char a)
	{
		this.protectStart = a;
	}

	public char ProtectEnd()
	{
		return this.protectEnd;
	}

	public void ProtectEnd(char a)
	{
		this.protectEnd = a;
	}

	public bool VariantKeys()
	{
		return this.variantKeys;
	}

	public void VariantKeys(bool a)
	{
		this.variantKeys = a;
	}

	public bool LineNumbers()
	{
		return this.lineNumbers;
	}

	public void LineNumbers(bool a)
	{
		this.lineNumbers = a;
	}

	/// <summary>
	/// This name is both the element WriteXml writes and the node ReadXml selects, which keeps the
	/// two matched.
	/// </summary>
	public string RootName()
	{
		return StringTable.GetString(1483903801);
	}

	/// <summary>
	/// No schema is supplied, as is usual for IXmlSerializable.
	/// </summary>
	XmlSchema IXmlSerializable.GetSchema()
	{
		return null;
	}

	void IXmlSerializable.ReadXml(XmlReader r)
	{
		XmlDocument xmlDocument = new XmlDocument();
		// With no resolver, loading does not fetch external DTDs or entities that the input refers
		// to.
		xmlDocument.XmlResolver = null;
		xmlDocument.Load(r);

		// SelectSingleNode with a bare name looks only among the document node's children. If the
		// element is not there, every setting keeps its current value.
		XmlElement xmlElement = xmlDocument.SelectSingleNode(RootName()) as XmlElement;
		if (xmlElement == null)
		{
			return;
		}
		// Each attribute key and last argument pair must match the pair WriteXml uses for the same
		// setting; here they match key for key.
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
		// The delimiters travel as integer character codes with 0 as the default, matching the
		// '\0' the fields start with.
		this.ProtectStart((char) AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904475), 0));
		this.ProtectEnd((char) AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904436), 0));
		this.VariantKeys(AttributeReader.TryParseFunction(xmlElement, StringTable.GetString(1483904387), false));
	}

	void IXmlSerializable.WriteXml(XmlWriter w)
	{
		// Every setting is written as an attribute of one element named by RootName, which
		// WriteEndElement closes once all attributes are out.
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
		// LineNumbers and SyncScroll appear in the opposite order from ReadXml. This does not
		// matter, since attributes are read by name.
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904081), this.LineNumbers(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904006), this.ExtendedChars(), true);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904022), this.HighlightTraditional(), StringTable.GetString(1483903815));
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904495), this.HighlightSimplified(), StringTable.GetString(1483903784));
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904452), this.Protect(), false);
		// Written as the integer code that ReadXml casts back to char.
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904475), (int) this.ProtectStart(), 0);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904436), (int) this.ProtectEnd(), 0);
		AttributeReader.TryWriteFunction(w, StringTable.GetString(1483904387), this.VariantKeys(), false);

		w.WriteEndElement();
	}

	/// <summary>
	/// A plain int with default 0; no range is checked when it is set or read.
	/// </summary>
	private int direction;

	private bool extendedChars;

	private bool highlight;

	private bool markAmbiguous;

	private bool compatibility;

	private bool syncScroll;

	private bool lineNumbers;

	private bool clearBeforePaste;

	private bool copyResult;

	private bool customMaps;

	private bool variantKeys;

	private string highlightTraditional;

	private bool protect;

	private string highlightSimplified;

	private char protectStart;

	private char protectEnd;

	private bool markConverted;
}

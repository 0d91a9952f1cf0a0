/*
 * Holds a set of on/off view flags plus a RouteOptions detail object, and reads and writes them as
 * attributes on one XML element. The constructor sets move, close and resize on and turns on the
 * detail's head and tail requirements. Those values match the fallbacks ReadXml uses for those
 * attributes. ReadXml loads the reader into a document and looks up the element named by
 * RootElementName; WriteXml writes an element of that name back, using the same attribute keys and
 * fallbacks.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

sealed class ViewSettings : ViewSettingsBase, IXmlSerializable
{
	/// <summary>
	/// The three show flags keep the bool default of false; the constructor sets the three allow
	/// flags to true.
	/// </summary>
	private bool showLabels, showNotes, showGrid, allowResize, allowMove, allowClose;

	private RouteOptions detail;

	public ViewSettings() : base()
	{
		AllowMove(true);
		AllowClose(true);
		AllowResize(true);

		// The detail object must exist before the next two lines call Detail(), or they would
		// dereference null.
		Detail(new RouteOptions());

		Detail().SetRequiresHead(true);
		Detail().SetRequiresTail(true);
	}

	public bool ShowLabels() { return showLabels; }
	public void ShowLabels(bool value) { showLabels = value; }
	public bool ShowNotes() { return showNotes; }
	public void ShowNotes(bool value) { showNotes = value; }
	public bool ShowGrid() { return showGrid; }
	public void ShowGrid(bool value) { showGrid = value; }
	public bool AllowResize() { return allowResize; }
	public void AllowResize(bool value) { allowResize = value; }
	public bool AllowMove() { return allowMove; }
	public void AllowMove(bool value) { allowMove = value; }
	public bool AllowClose() { return allowClose; }
	public void AllowClose(bool value) { allowClose = value; }

	public RouteOptions Detail() { return detail; }
	/// <summary>
	/// The setter is private, so the detail reference is only assigned in the constructor; other
	/// code changes it through its own setters.
	/// </summary>
	private void Detail(RouteOptions value) { detail = value; }

	System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
	{
		return (null);
	}

	void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
	{
		System.Xml.XmlDocument document = new System.Xml.XmlDocument();
		document.Load(reader);
		// When the named element is absent the method returns early, leaving every value as it was
		// before the call.
		System.Xml.XmlElement element = (document.SelectSingleNode(RootElementName()) as System.Xml.XmlElement);
		if (element == null)
			return;

		// The third argument is the fallback for this attribute: false for the show and bound
		// flags, true for the allow and head/tail flags, and 0 for the counts.
		ShowGrid(AttributeReader.TryParseFunction(element, StringTable.Get(1483916971), false));
		ShowLabels(AttributeReader.TryParseFunction(element, StringTable.Get(1483916986), false));
		ShowNotes(AttributeReader.TryParseFunction(element, StringTable.Get(1483916938), false));
		AllowResize(AttributeReader.TryParseFunction(element, StringTable.Get(1483916956), true));
		AllowMove(AttributeReader.TryParseFunction(element, StringTable.Get(1483916909), true));
		AllowClose(AttributeReader.TryParseFunction(element, StringTable.Get(1483916871), true));
		Detail().SetUsesLowerBound(AttributeReader.TryParseFunction(element, StringTable.Get(1483916885), false));
		Detail().SetUsesUpperBound(AttributeReader.TryParseFunction(element, StringTable.Get(1483916842), false));
		// The parsed count is cast to Byte before it is stored.
		Detail().SetMinCount((Byte)AttributeReader.TryParseFunction(element, StringTable.Get(1483916803), 0));
		Detail().SetMaxCount((Byte)AttributeReader.TryParseFunction(element, StringTable.Get(1483916827), 0));
		Detail().SetRequiresHead(AttributeReader.TryParseFunction(element, StringTable.Get(1483917299), true));
		Detail().SetRequiresTail(AttributeReader.TryParseFunction(element, StringTable.Get(1483917271), true));
	}

	void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
	{
		// The element name here is the one ReadXml searches for, so written output can be read
		// back.
		writer.WriteStartElement(RootElementName());

		// Keys and fallbacks mirror ReadXml line for line; a new setting must be added to both
		// lists.
		AttributeReader.TryWriteFunction(writer, StringTable.Get(1483916971), ShowGrid(), false);
		AttributeReader.TryWriteFunction(writer, StringTable.Get(1483916986), ShowLabels(), false);
		AttributeReader.TryWriteFunction(writer, StringTable.Get(1483916938), ShowNotes(), false);
		AttributeReader.TryWriteFunction(writer, StringTable.Get(1483916956), AllowResize(), true);
		AttributeReader.TryWriteFunction(writer, StringTable.Get(1483916909), AllowMove(), true);
		AttributeReader.TryWriteFunction(writer, StringTable.Get(1483916871), AllowClose(), true);
		AttributeReader.TryWriteFunction(writer, StringTable.Get(1483916885), Detail().UsesLowerBound(), false);
		AttributeReader.TryWriteFunction(writer, StringTable.Get(1483916842), Detail().UsesUpperBound(), false);
		AttributeReader.TryWriteFunction(writer, StringTable.Get(1483916803), Detail().GetMinCount(), 0);
		AttributeReader.TryWriteFunction(writer, StringTable.Get(1483916827), Detail().GetMaxCount(), 0);
		AttributeReader.TryWriteFunction(writer, StringTable.Get(1483917299), Detail().RequiresHead(), true);
		AttributeReader.TryWriteFunction(writer, StringTable.Get(1483917271), Detail().RequiresTail(), true);

		writer.WriteEndElement();
	}

	public string RootElementName()
	{
		return (StringTable.Get(1483917216));
	}
}

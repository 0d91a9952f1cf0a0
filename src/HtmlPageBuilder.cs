using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

[Marked]
internal static class HtmlPageBuilder {
    
    [Marked]
    internal static void SetAboutText(DisplayControl control) {
        // Fills the placeholders in the about template with the product version, company name and
        // runtime version. RenderAbout runs the same chain, so keep the two in step or the two
        // views will differ.
        string text = ImageResources.GetText()
            .Replace(StringTable.Get(1483911633), StringTable.Get(1483924811))
            .Replace(StringTable.Get(1483911585), Application.ProductVersion)
            .Replace(StringTable.Get(1483911608), Application.CompanyName)
            .Replace(StringTable.Get(1483911572), StringTable.Get(1483917040).Replace(StringTable.Get(1483911525), string.Empty))
            .Replace(StringTable.Get(1483911543), Environment.Version.ToString());
        control.Text = text;
    }
    
    /// <summary>
    /// Resets the page first so the about text replaces any earlier content instead of adding to
    /// it.
    /// </summary>
    [Marked]
    internal static void RenderAbout(HtmlDocument document) {
        ResetDocument(document, null);
        HtmlElement body = document.Body;
        body.InnerHtml = ImageResources.GetText()
            .Replace(StringTable.Get(1483911633), StringTable.Get(1483924811))
            .Replace(StringTable.Get(1483911585), Application.ProductVersion)
            .Replace(StringTable.Get(1483911608), Application.CompanyName)
            .Replace(StringTable.Get(1483911572), StringTable.Get(1483917040).Replace(StringTable.Get(1483911525), string.Empty))
            .Replace(StringTable.Get(1483911543), Environment.Version.ToString());
    }
    
    /// <summary>
    /// Clears the body and scrolls it to the top. With null settings, two style attributes are
    /// removed so the page falls back to its stylesheet; otherwise font, size and colour are set
    /// from the settings. The body's DomElement must expose IHTMLElement, or GetStyle fails on
    /// null.
    /// </summary>
    [Marked]
    internal static void ResetDocument(HtmlDocument document, FontSettings settings) {
        document.ExecCommand(StringTable.Get(1483911490), false, null);
        HtmlElement body = document.Body;
        body.InnerText = string.Empty;
        body.ScrollTop = 0;
        var element = body.DomElement as BrowserFeatures.IHTMLElement;
        BrowserFeatures.IHTMLStyle style = element.GetStyle();
        
        if(settings != null) {
            string fontName = settings.FontName();
            if(string.IsNullOrEmpty(fontName)) style.RemoveAttribute(StringTable.Get(1483911509), 0);
            else style.SetFontFamily(fontName);
            // Invariant culture keeps the decimal separator a '.', as CSS needs, whatever the
            // user's locale.
            style.SetFontSize(settings.PageScale().ToString(CultureInfo.InvariantCulture) + StringTable.Get(1483911458));
            // Color equality also compares the known-colour state, so only Color.Transparent
            // itself clears the colour. A custom colour with zero alpha is still written out.
            if(settings.TextForeColor() != Color.Transparent) {
                Color color = settings.TextForeColor();
                style.SetColor(StringTable.Get(1483925865) + color.R.ToString(StringTable.Get(1483911466)) + color.G.ToString(StringTable.Get(1483911466)) + color.B.ToString(StringTable.Get(1483911466)));
            }
            else style.RemoveAttribute(StringTable.Get(1483911475), 0);
        }
        else {
            style.RemoveAttribute(StringTable.Get(1483911509), 0);
            style.RemoveAttribute(StringTable.Get(1483911437), 0);
        }
    }
    
    [Marked]
    internal static void ScrollWindow(HtmlDocument document, int offset) {
        var window = document.Window.DomWindow as BrowserFeatures.IHTMLWindow2;
        window.ScrollTo(0, offset);
    }
    
    /// <summary>
    /// Replaces the page with a title and a text element.
    /// </summary>
    [Marked]
    internal static void AppendLabelledFields(HtmlDocument document, string title, string text) {
        ResetDocument(document, null);
        ElementFactory.AddTextElement(document.Body, StringTable.Get(1483926494), title);
        ElementFactory.AddTextElement(document.Body, StringTable.Get(1483926439), text);
    }
    
    /// <summary>
    /// Does not reset the page. The paragraph is added after whatever the body already holds.
    /// </summary>
    [Marked]
    internal static void AppendParagraph(HtmlDocument document, string text) {
        ElementFactory.AddElement(document.Body, StringTable.Get(1483926429), StringTable.Get(1483923241), text);
    }
    
    /// <summary>
    /// Rebuilds the page for one entry. Optional fields are added only when non-empty, so blank
    /// metadata leaves no empty rows.
    /// </summary>
    [Marked]
    internal static void RenderEntryDetail(HtmlDocument document, EntryInfo info) {
        ResetDocument(document, null);
        EntryDetails details = info.Reader().GetDetails();
        HtmlElement body = document.Body;
        ElementFactory.AddElement(body, StringTable.Get(1483926429), StringTable.Get(1483911452), details.Id());
        HtmlElement paragraph = ElementFactory.AddElement(document.Body, StringTable.Get(1483926439));
        ElementFactory.AddTextElement(paragraph, StringTable.Get(1483926447), StringTable.Get(1483926414)).SetAttribute(StringTable.Get(1483926455), StringTable.Get(1483926458) + details.Id());
        if(!string.IsNullOrEmpty(details.Title())) ElementFactory.AddTextElement(body, StringTable.Get(1483926429), StringTable.Get(1483926371) + details.Title());
        if(!string.IsNullOrEmpty(details.Source())) ElementFactory.AddTextElement(body, StringTable.Get(1483926429), StringTable.Get(1483926386) + details.Source());
        if(!string.IsNullOrEmpty(details.Author())) ElementFactory.AddTextElement(body, StringTable.Get(1483926429), StringTable.Get(1483926341) + details.Author());
        if(!string.IsNullOrEmpty(details.Version())) ElementFactory.AddTextElement(body, StringTable.Get(1483926429), StringTable.Get(1483926358) + details.Version());
        if(!string.IsNullOrEmpty(details.Notes())) {
            ElementFactory.AddTextElement(body, StringTable.Get(1483926429), StringTable.Get(1483926311));
            HtmlElement notes = ElementFactory.AddElement(body, StringTable.Get(1483926312));
            // Each note line becomes its own element, so the line breaks survive although the
            // lines are set as text.
            string[] lines = TextUtil.SplitLines(details.Notes());
            foreach(string line in lines) ElementFactory.AddTextElement(notes, StringTable.Get(1483926429), line);
        }
        if(CollectionHelper.HasItems(details.Files())) {
            HtmlElement files = ElementFactory.AddElement(body, StringTable.Get(1483926329));
            foreach(string file in details.Files()) {
                // The file name is escaped for the link text, but the link target uses the raw
                // name.
                HtmlElement image = ElementFactory.AddTextElement(ElementFactory.AddElement(files, StringTable.Get(1483926286)), StringTable.Get(1483926447), HtmlEscaper.Escape(file));
                image.SetAttribute(StringTable.Get(1483926455), StringTable.Get(1483925828) + StringTable.Get(1483925913) + details.Id() + StringTable.Get(1483925857) + file);
            }
        }
    }
    
    /// <summary>
    /// Appends to the body without resetting it. An index of anchor links is written only when
    /// there are two or more entries. Each entry then gets a numbered section, a link on its id,
    /// title and source, and its tokens rendered as grouped rows.
    /// </summary>
    [Marked]
    internal static void RenderSummaryTable(HtmlDocument document, CodePointData data) {
        HtmlElement body = document.Body;
        int number = 0;
        if(data.Entries().Count > 1) {
            ElementFactory.AddElement(body, StringTable.Get(1483926429), StringTable.Get(1483911919), StringTable.Get(1483911925) + data.Entries().Count + StringTable.Get(1483911928));
            HtmlElement list = ElementFactory.AddElement(body, StringTable.Get(1483911903), StringTable.Get(1483911919));
            foreach(var entry in data.Entries()) {
                HtmlElement item = ElementFactory.AddElement(list, StringTable.Get(1483926286));
                HtmlElement link = ElementFactory.AddTextElement(item, StringTable.Get(1483926447), entry.Details().Id());
                // Pre-increment numbers the anchors from 1.
                link.SetAttribute(StringTable.Get(1483926455), StringTable.Get(1483916635) + (++number));
            }
        }
        // Restarting at 0 makes the section numbers below match the index anchors, e.g. the third
        // link points to section 3.
        number = 0;
        foreach(EntryItem entry in data.Entries()) {
            EntryDetails details = entry.Details();
            // Starts as the overall search text and is replaced whenever a search-term token opens
            // a new page.
            string search = data.SearchText();
            ElementFactory.AddElement(body, StringTable.Get(1483926429)).InnerHtml = StringTable.Get(1483911844) + (++number) + StringTable.Get(1483911861);
            HtmlElement idBox = ElementFactory.AddElement(body, StringTable.Get(1483926429), StringTable.Get(1483911452));
            HtmlElement image = ElementFactory.AddTextElement(idBox, StringTable.Get(1483926447), details.Id());
            image.SetAttribute(StringTable.Get(1483926455), StringTable.Get(1483925828) + StringTable.Get(1483925913) + details.Id());
            ElementFactory.AddElement(body, StringTable.Get(1483926429), StringTable.Get(1483911814), string.Join(StringTable.Get(1483920342), new string[]{details.Title(), details.Source()}).Trim());
            HtmlElement pages = ElementFactory.AddElement(body, StringTable.Get(1483926429), StringTable.Get(1483911831));
            int[] counters = new int[details.Columns.Count];
            RowTemplate template = null;
            int rowCount = 0;
            int lastColumn = -1;
            HtmlElement lastValue = null, group = null;
            foreach(Token token in entry.Tokens()) {
                // A search-term token starts a new page. Template, group, counters and merge state
                // are all reset so nothing carries across pages.
                if(token.Column() == Token.SearchTerm) {
                    ElementFactory.AddElement(pages, StringTable.Get(1483926429), StringTable.Get(1483911832), StringTable.Get(1483911786) + token.Value() + StringTable.Get(1483911745));
                    template = null;
                    rowCount = 0;
                    group = null;
                    counters = new int[details.Columns.Count];
                    search = token.Value();
                    lastColumn = -1;
                    continue;
                }
                ColumnInfo column = details.Columns[token.Column()];
                string text;
                // A new group is opened only when the column's group key differs from the current
                // template. If no template matches, the next token repeats the lookup.
                if((template == null) || (column.GroupKey() != template.Name())) {
                    template = TemplateLookup.Find<RowTemplate>(details.Templates(), column.GroupKey());
                    if(template != null) {
                        // The group that is being closed got no visible row, so it receives the
                        // empty-group style.
                        if((rowCount == 0) && (group != null)) group.Style = StringTable.Get(1483911774);
                        rowCount = 0;
                        group = ElementFactory.AddElement(pages, StringTable.Get(1483926429), template.Name());
                        text = (template.Title() ?? template.Name());
                        // Template headings appear only when the entry has more than one template.
                        if((details.Templates().Count > 1) && !string.IsNullOrEmpty(text)) ElementFactory.AddElement(group, StringTable.Get(1483926429), StringTable.Get(1483911723), text);
                    }
                }
                // ResetList holds comma-separated column indexes. A non-numeric entry throws
                // FormatException, and an out-of-range one throws IndexOutOfRangeException.
                if(!string.IsNullOrEmpty(column.ResetList())) {foreach(string index in column.ResetList().Split(',')) counters[int.Parse(index)] = 0;}
                // Counters advance before the visibility check, so hidden columns still count.
                if(!string.IsNullOrEmpty(column.CounterFormat())) counters[token.Column()]++;
                // -1 makes the next merged token start a new row rather than join a hidden one.
                if(!column.IsVisible) {lastColumn = -1;continue;}
                rowCount++;
                HtmlElement row, value;
                // Consecutive tokens of the same merged column share one value cell. Their text is
                // joined with the column separator instead of opening a new row.
                if(!column.IsMerged() || (lastColumn != token.Column())) {
                    row = ElementFactory.AddElement(group, StringTable.Get(1483926429), StringTable.Get(1483911687));
                    if(!string.IsNullOrEmpty(column.Name())) ElementFactory.AddText(row, column.Name());
                    if(!string.IsNullOrEmpty(column.Caption())) ElementFactory.AddText(row, column.Caption());
                    if(!string.IsNullOrEmpty(column.Icon()) && column.ShowIcon()) AddLabel(row, column.Icon());
                    if(!string.IsNullOrEmpty(column.CounterFormat())) ElementFactory.AddElement(row, StringTable.Get(1483911690), StringTable.Get(1483911697), column.FormatCounter(counters[token.Column()]));
                    value = ElementFactory.AddElement(row, StringTable.Get(1483911690), StringTable.Get(1483912162));
                    string style = column.Style();
                    if(style.Length > 0) value.Style = style;
                    lastValue = value;
                }
                else value = lastValue;
                text = column.FormatValue(token.Value());
                // Formatters that can escape produce markup, so their output goes to InnerHtml.
                // Everything else goes to InnerText, which keeps markup as text.
                if((column.Formatter() != null) && column.Formatter().CanEscape) {
                    if(!string.IsNullOrEmpty(column.Placeholder()))
                        text = text.Replace(column.Placeholder(), StringTable.Get(1483912179) + search + StringTable.Get(1483912149));
                    text = column.Formatter().Escape(data.SearchText(), text);
                    if(column.IsMerged() && (lastColumn == token.Column())) value.InnerHtml = value.InnerHtml + column.Separator() + text;
                    else value.InnerHtml = text;
                }
                else {
                    if(!string.IsNullOrEmpty(column.Placeholder())) text = text.Replace(column.Placeholder(), search);
                    text = column.Formatter() != null ? 
                        column.Formatter().Escape(data.SearchText(), text) : 
                        text;
                    if(column.IsMerged() && (lastColumn == token.Column())) value.InnerText = value.InnerText + column.Separator() + text;
                    else value.InnerText = text;
                }
                lastColumn = token.Column();
            }
            // The last group of the entry gets the same empty-group check as groups closed
            // earlier.
            if((rowCount == 0) && (group != null)) group.Style = StringTable.Get(1483911774);
            else {
                // Image sources in the rendered rows are rewritten into paths under this entry's
                // id, so relative images resolve against the entry.
                HtmlElementCollection images = pages.GetElementsByTagName(StringTable.Get(1483912103));
                foreach(HtmlElement picture in images) {
                    string source = picture.GetAttribute(StringTable.Get(1483916104));
                    if(string.IsNullOrEmpty(source) || source.Contains(StringTable.Get(1483912109))) {
                        source = picture.GetAttribute(StringTable.Get(1483912115));
                        if(source.StartsWith(StringTable.Get(1483926739), StringComparison.OrdinalIgnoreCase))
                            picture.SetAttribute(StringTable.Get(1483912115), StringTable.Get(1483925828) + StringTable.Get(1483925913) + entry.Details().Id() + StringTable.Get(1483925857) + source.Substring(StringTable.Get(1483925828).Length + 1));
                    }
                    else {
                        picture.SetAttribute(StringTable.Get(1483912115), StringTable.Get(1483925828) + StringTable.Get(1483925913) + entry.Details().Id() + StringTable.Get(1483925857) + source);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Builds one HTML string for the code point and its up links, down links and readings, with a
    /// separator before each list item. char.ConvertFromUtf32 throws for surrogate values or values
    /// above 0x10FFFF.
    /// </summary>
    internal static string DescribeCodePoint(int codePoint, CharacterInfo info) {
        int[] up = ResourceLoader.GetCharacterProperties().GetUpLinks(codePoint);
        int[] down = ResourceLoader.GetCharacterProperties().GetDownLinks(codePoint);
        var builder = new StringBuilder();
        builder.Append(StringTable.Get(1483912121));
        builder.Append(string.Concat(StringTable.Get(1483912416), codePoint, StringTable.Get(1483912445), char.ConvertFromUtf32(codePoint), StringTable.Get(1483912368)));
        if(CollectionHelper.HasItems(up)) {
            builder.Append(StringTable.Get(1483912321));
            foreach(int link in up) {
                builder.Append(StringTable.Get(1483920342));
                builder.Append(string.Concat(StringTable.Get(1483912416), link, StringTable.Get(1483912338), char.ConvertFromUtf32(link), StringTable.Get(1483912347)));
            }
        }
        if(CollectionHelper.HasItems(down)) {
            builder.Append(StringTable.Get(1483912302));
            foreach(int link in down) {
                builder.Append(StringTable.Get(1483920342));
                builder.Append(string.Concat(StringTable.Get(1483912416), link, StringTable.Get(1483912338), char.ConvertFromUtf32(link), StringTable.Get(1483912347)));
            }
        }
        if(CollectionHelper.HasItems(info.MandarinReadings())) {
            builder.Append(StringTable.Get(1483912307));
            foreach(NameEntry alias in info.MandarinReadings()) {
                builder.Append(StringTable.Get(1483920342));
                builder.Append(string.Concat(StringTable.Get(1483912260), alias.ToString(), StringTable.Get(1483912338), alias.Name(), StringTable.Get(1483912347)));
            }
        }
        if(CollectionHelper.HasItems(info.CantoneseReadings())) {
            builder.Append(StringTable.Get(1483912287));
            foreach(AliasEntry source in info.CantoneseReadings()) {
                builder.Append(StringTable.Get(1483920342));
                // Cantonese readings use their ToString text for both the target and the visible
                // text.
                builder.Append(string.Concat(StringTable.Get(1483912224), source.ToString(), StringTable.Get(1483912338), source.ToString(), StringTable.Get(1483912347)));
            }
        }
        builder.Append(StringTable.Get(1483912249));
        return builder.ToString();
    }
    
    /// <summary>
    /// Appends a character cell and its fields. settings must not be null because its style is
    /// looked up unconditionally. When info is null, only the code point and case fields are shown.
    /// </summary>
    [Marked]
    internal static void RenderCharacterCell(HtmlDocument document, int codePoint, CharacterInfo info, FontSettings settings) {
        HtmlElement body = document.Body;
        string character = char.ConvertFromUtf32(codePoint);
        HtmlElement cell = ElementFactory.AddElement(body, StringTable.Get(1483926429), StringTable.Get(1483916183), character);
        cell.Style = StringTable.Get(1483912210) + settings.FindStyle(UnihanBlocks.GetBlock(codePoint)).FontName() + StringTable.Get(1483919926);
        HtmlElement details = ElementFactory.AddElement(body, StringTable.Get(1483926429), StringTable.Get(1483912687));
        AddField(details, StringTable.Get(1483912702), codePoint.ToString() + StringTable.Get(1483909291) + UnihanBlocks.GetBlockNameOf(codePoint) + StringTable.Get(1483909296));
        // ToUpper and ToLower use the current culture. The field is shown only when the case form
        // differs from the character.
        string converted = character.ToUpper();
        if(character != converted) AddField(details, StringTable.Get(1483912643), converted);
        converted = character.ToLower();
        if(character != converted) AddField(details, StringTable.Get(1483912662), converted);
        if(info == null) return;
        if(ResourceLoader.GetCodeValue(codePoint) > 0) AddField(details, StringTable.Get(1483912669), ResourceLoader.GetCodeValue(codePoint) + StringTable.Get(1483912608));
        // A primary radical value of 0xffff is skipped.
        if(info.PrimaryRadical().Value() != 0xffff) AddField(details, StringTable.Get(1483929073), info.PrimaryRadical().ToString());
        if(info.Radicals() != null)  AddField(details, StringTable.Get(1483912617), string.Join(StringTable.Get(1483912636), Array.ConvertAll(info.Radicals(), FormatRecord)));
        // Readings and links are built as markup by the Format helpers, so they are passed with
        // isHtml true. Radicals stay plain text.
        if(info.MandarinReadings() != null)  AddField(details, StringTable.Get(1483918497), string.Join(StringTable.Get(1483912636), Array.ConvertAll(info.MandarinReadings(), FormatAlias)), true);
        if(info.CantoneseReadings() != null)  AddField(details, StringTable.Get(1483918083), string.Join(StringTable.Get(1483912636), Array.ConvertAll(info.CantoneseReadings(), FormatSource)), true);
        CharacterProperties properties = ResourceLoader.GetCharacterProperties();
        if(properties.HasLinks(codePoint)) AddField(details, StringTable.Get(1483931548), FormatCodePoints(properties.GetUpLinks(codePoint)), true);
        if(properties.HasDownLinks(codePoint)) AddField(details, StringTable.Get(1483931580), FormatCodePoints(properties.GetDownLinks(codePoint)), true);
        if(properties.HasLinks(codePoint, ByteMode.Lateral)) AddField(details, StringTable.Get(1483912581), FormatCodePoints(properties.GetSideLinks(codePoint)), true);
    }
    
    /// <summary>
    /// AfterBegin makes the block the first child of the body, so it sits above the content added
    /// earlier.
    /// </summary>
    [Marked]
    internal static void AddFooter(HtmlDocument document) {
        HtmlElement body = document.Body;
        HtmlElement footer = body.InsertAdjacentElement(HtmlElementInsertionOrientation.AfterBegin, document.CreateElement(StringTable.Get(1483926429)));
        ElementFactory.AddTextElement(footer, StringTable.Get(1483926494), StringTable.Get(1483930496));
        ElementFactory.AddElement(footer, StringTable.Get(1483926429), StringTable.Get(1483912584), StringTable.Get(1483912546)).Style = StringTable.Get(1483912527);
        ElementFactory.AddElement(footer, StringTable.Get(1483926429), StringTable.Get(1483912584), StringTable.Get(1483924811) + Application.ProductVersion).Style = StringTable.Get(1483912527);
        ElementFactory.AddElement(footer, StringTable.Get(1483926429));
    }
    
    private static void AddLabel(HtmlElement parent, string text) {
        ElementFactory.AddElement(parent, StringTable.Get(1483911690), StringTable.Get(1483912487), text);
    }
    
    private static HtmlElement AddValue(HtmlElement parent, string text, bool isHtml) {
        HtmlElement element = ElementFactory.AddElement(parent, StringTable.Get(1483911690), StringTable.Get(1483912162));
        // InnerText escapes markup, so only callers that build HTML pass true.
        if(isHtml) element.InnerHtml = text;
        else element.InnerText = text;
        return element;
    }
    
    private static void AddField(HtmlElement parent, string label, string value) {
        AddField(parent, label, value, false);
    }
    
    private static void AddField(HtmlElement parent, string label, string value, bool isHtml) {
        HtmlElement field = ElementFactory.AddElement(parent, StringTable.Get(1483926429));
        AddLabel(field, label);
        AddValue(field, value, isHtml);
    }
    
    private static string FormatCodePoints(int[] codePoints) {
        // A null array yields an empty field value rather than an exception.
        return codePoints == null ? string.Empty : 
            string.Join(StringTable.Get(1483912636), Array.ConvertAll(codePoints, FormatCodePoint));
    }
    
    private static string FormatRecord(Record record) {
        return record.ToString();
    }
    
    private static string FormatAlias(NameEntry alias) {
        return StringTable.Get(1483912503) + alias.ToString() + StringTable.Get(1483912338) + alias.Name() + StringTable.Get(1483912347);
    }
    
    private static string FormatSource(AliasEntry source) {
        string text = source.ToString();
        return StringTable.Get(1483912465) + text + StringTable.Get(1483912338) + text + StringTable.Get(1483912903) + source.Description() + StringTable.Get(1483909296);
    }
    
    private static string FormatCodePoint(int codePoint) {
        string text = char.ConvertFromUtf32(codePoint);
        return StringTable.Get(1483912907) + text + StringTable.Get(1483912338) + text + StringTable.Get(1483912347);
    }
}

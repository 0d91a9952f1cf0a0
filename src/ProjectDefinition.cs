/*
 * Builds a project definition from an XML file, or from an XML entry inside a .qhp zip package,
 * and exposes its settings, include resources, InfoType entries and merge files. Load reads the
 * root attributes into the definition and its EntryDetails. It then reads include elements,
 * templates, columns, sort criteria, InfoType elements and merge files, in that order. Templates
 * must come before columns, because a default column takes the first template's key. Each InfoType
 * gets one extraction expression, or loading fails with an XsltException. LoadOptions instead
 * builds a bare definition that has only a source path set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class ProjectDefinition
{
    private string m_filePath;
    private string m_entryName;
    private string m_directory;
    private int m_navigationTabPosition;
    private int m_toolbarPosition;
    private string m_passphrase;
    private ConfigurationEncodingType m_addressEncoding;
    private bool m_showsNavigation;
    private List<SortCriterion> m_sortCriteria;
    private List<ChmInfoType> m_entries;
    private List<string> m_includedFiles;
    private List<ChmInclusion> m_resources;
    private EntryDetails m_options = new EntryDetails();

    private ProjectDefinition(EntryDetails options, string protocol)
    {
        this.m_options = options;
        this.Entries = new List<ChmInfoType>();
        this.SortCriteria = new List<SortCriterion>();
        this.IncludedFiles = new List<string>();
        this.Resources = new List<ChmInclusion>();

        // A null protocol counts as empty, which gives Default. The match ignores case: "ms-its:"
        // gives EnableMSItsEncoding and "its:" gives EnableItsEncoding.
        string str = (protocol ?? string.Empty).ToUpperInvariant();
        if ((str == "HELP") || (str == "MS-ITS:"))
        {
            this.AddressEncoding = ConfigurationEncodingType.EnableMSItsEncoding;
        }
        else if (str == "ITS:")
        {
            this.AddressEncoding = ConfigurationEncodingType.EnableItsEncoding;
        }
        else
        {
            this.AddressEncoding = ConfigurationEncodingType.Default;
        }
    }

    internal string FilePath { get => this.m_filePath; private set => this.m_filePath = value; }

    internal string EntryName { get => this.m_entryName; private set => this.m_entryName = value; }

    public string Directory { get => this.m_directory; private set => this.m_directory = value; }

    public int NavigationTabPosition { get => this.m_navigationTabPosition; private set => this.m_navigationTabPosition = value; }

    public int ToolbarPosition { get => this.m_toolbarPosition; private set => this.m_toolbarPosition = value; }

    public string Passphrase { get => this.m_passphrase; }

    public void SetPassphrase(string value)
    {
        this.m_passphrase = value;
    }

    public ConfigurationEncodingType AddressEncoding { get => this.m_addressEncoding; private set => this.m_addressEncoding = value; }

    public bool ShowsNavigation { get => this.m_showsNavigation; private set => this.m_showsNavigation = value; }

    public List<SortCriterion> SortCriteria { get => this.m_sortCriteria; private set => this.m_sortCriteria = value; }

    public List<ChmInfoType> Entries { get => this.m_entries; private set => this.m_entries = value; }

    public List<string> IncludedFiles { get => this.m_includedFiles; private set => this.m_includedFiles = value; }

    public List<ChmInclusion> Resources { get => this.m_resources; private set => this.m_resources = value; }

    public EntryDetails Options
    {
        get => this.m_options;
    }

    /// <summary>
    /// Reads no XML. Only Options.SourcePath is set, the lists are empty, and AddressEncoding is
    /// Default because the protocol is null.
    /// </summary>
    public static ProjectDefinition LoadOptions(string str)
    {
        EntryDetails details = new EntryDetails();
        details.SourcePath = str;
        return new ProjectDefinition(details, null);
    }

    public static ProjectDefinition Load(string str)
    {
        XmlDocument document = new XmlDocument();
        // With no resolver, the parser does not fetch external resources that the document
        // references.
        document.XmlResolver = null;
        string entryName = null;
        if (str.EndsWith(".qhp", StringComparison.OrdinalIgnoreCase))
        {
            using (ZipReader package = new ZipReader(str, Encoding.Default))
            {
                // The entry "collection.qhc" is tried first, then the package's base name with
                // ".qhc". For example, "help.qhp" falls back to "help.qhc".
                ZipEntry entry = package.GetEntry("collection.qhc") ?? package.GetEntry(Path.GetFileNameWithoutExtension(str) + ".qhc");
                if (entry != null)
                {
                    // Entries larger than 0x20000 bytes (128 KiB) are rejected before any parsing.
                    if (entry.Length > 0x20000L)
                    {
                        throw new XsltException("不支持使用的系统配置目录。\"" + entry.Name + "\"");
                    }
                    // A non-null EntryName makes ResolvePath treat relative paths as lying under
                    // the package file rather than its directory.
                    entryName = entry.Name;
                    using (Stream stream = entry.CreateInputStream())
                    {
                        document.Load(stream);
                    }
                }
                else
                {
                    throw new XsltException("/项目/认为：”该项目是其认为无法打开项目”语言。");
                }
            }
        }
        else
        {
            document.Load(str);
        }
        XmlElement documentElement = document.DocumentElement;
        string attribute = documentElement.GetAttribute("file");
        // An empty "file" attribute passes this check and falls back to the source file's base
        // name below.
        if (attribute.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
        {
            throw new XsltException("文件名包括非法字符。", str);
        }
        ProjectDefinition definition = new ProjectDefinition(new EntryDetails((attribute.Length > 0) ? attribute : Path.GetFileNameWithoutExtension(str), documentElement.GetAttribute("title"), documentElement.GetAttribute("icon"), AttributeReader.ReadString(documentElement, "value")), documentElement.GetAttribute("pass"));
        definition.FilePath = str;
        // The trailing separator lets relative names be appended directly, as in the
        // installedfiles handling and ResolvePath.
        definition.Directory = Path.GetDirectoryName(Path.GetFullPath(str)) + Path.DirectorySeparatorChar;
        definition.EntryName = entryName;
        definition.ShowsNavigation = AttributeReader.Read(documentElement, "navi", false);
        definition.NavigationTabPosition = AttributeReader.Read(documentElement, "navitabpos", 4);
        // The passphrase comes from "toolbittab". The "pass" attribute above was used only as the
        // protocol that selects AddressEncoding.
        definition.SetPassphrase(AttributeReader.Read(documentElement, "toolbittab", (string) null));
        // A missing attribute defaults to 4, and values are clamped to 0..8. For example, 12
        // becomes 8 and -3 becomes 0.
        if (definition.NavigationTabPosition < 0)
        {
            definition.NavigationTabPosition = 0;
        }
        else if (definition.NavigationTabPosition > 8)
        {
            definition.NavigationTabPosition = 8;
        }
        definition.ToolbarPosition = AttributeReader.Read(documentElement, "toolbarpos", 4);
        if (definition.ToolbarPosition < 0)
        {
            definition.ToolbarPosition = 0;
        }
        else if (definition.ToolbarPosition > 8)
        {
            definition.ToolbarPosition = 8;
        }
        EntryDetails details = definition.Options;
        details.MetaKeyword = documentElement.GetAttribute("codeword");
        details.MetaDescription = documentElement.GetAttribute("description");
        details.MetaEncoding = documentElement.GetAttribute("codepage");
        // The "file" attribute is preferred and "url" is the fallback. An element is skipped when
        // both are empty or rejected by CheckIncludeFileAttributeValue.
        foreach (XmlElement element in documentElement.SelectNodes("InclusionDB/include"))
        {
            string fileName = CheckIncludeFileAttributeValue(element.GetAttribute("file"));
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = CheckIncludeFileAttributeValue(element.GetAttribute("url"));
                if (string.IsNullOrEmpty(fileName))
                {
                    continue;
                }
            }
            // A filtered inclusion needs both "exclude" and "file_rules". Either one alone gives a
            // plain file inclusion.
            if (element.HasAttribute("exclude") && element.HasAttribute("file_rules"))
            {
                definition.Resources.Add(new ChmFilteredInclusion(fileName, element.GetAttribute("exclude"), element.GetAttribute("file_rules")));
            }
            else
            {
                definition.Resources.Add(new ChmFileInclusion(fileName));
            }
            // Every accepted include name is also recorded in ItemList, whichever inclusion type
            // was created.
            details.ItemList.Add(fileName);
        }
        if (documentElement.HasAttribute("installedfiles"))
        {
            try
            {
                // The attribute is joined to Directory and then decoded. Any failure here,
                // including in Decode, is reported as an XsltException naming the source file.
                details.SourcePath = HtmlEscaper.Decode(definition.Directory + documentElement.GetAttribute("installedfiles"));
            }
            catch (Exception)
            {
                throw new XsltException("(\"installedfiles\")所引用的文件无法读取", str);
            }
        }
        // LoadTemplates reads SourcePath when it builds a default template, so it must follow the
        // installedfiles step.
        LoadTemplates(documentElement, details);
        IList<ColumnInfo> columns = LoadColumns(documentElement, details);
        // Root-level criteria go to the definition. Each InfoType reads its own criteria
        // separately further down.
        SortCriteriaReader.Read(documentElement, definition.SortCriteria);
        XmlNodeList list = documentElement.SelectNodes("InfoType");
        if (list.Count == 0)
        {
            throw new XsltException("没有出现系统目录<InfoType>标签。", str);
        }
        foreach (XmlElement element in list)
        {
            ChmInfoType infoType = new ChmInfoType(element.GetAttribute("url"));
            infoType.Excluded = AttributeReader.Read(element, "exclude", false);
            infoType.Language = element.GetAttribute("lang");
            try
            {
                string codePage = element.GetAttribute("codepage");
                // An empty codepage means Encoding.Default. An unknown name makes GetEncoding
                // throw ArgumentException, which is reported as an XsltException.
                infoType.Encoding = (codePage.Length > 0) ? Encoding.GetEncoding(codePage) : Encoding.Default;
            }
            catch (ArgumentException)
            {
                throw new XsltException("编码集没有实现。", str);
            }
            // The first matching test wins. An element with both a Contents child and a "path"
            // attribute therefore gets a contents expression.
            if ((element.Name == "contents") || (element.SelectSingleNode("Contents") != null))
            {
                infoType.Extraction = new ChmContentsExpression(columns, element);
            }
            else if ((element.Name == "index") || (element.SelectSingleNode("Index") != null))
            {
                infoType.Extraction = new ChmIndexExpression(columns, element);
            }
            else if (element.HasAttribute("path"))
            {
                infoType.Extraction = new ChmFileListExpression(element);
            }
            else if ((element.Name == "glossary") || (element.SelectSingleNode("GlossaryList") != null))
            {
                infoType.Extraction = new ChmGlossaryListExpression(columns, element);
            }
            if (infoType.Extraction == null)
            {
                throw new XsltException("没有应用程序与<InfoType>匹配。", str);
            }
            SortCriteriaReader.Read(element, infoType.SortCriteria);
            definition.Entries.Add(infoType);
        }
        // Merge files are read only from "url". Rejected values are left out.
        foreach (XmlElement element in documentElement.SelectNodes("MergeFiles/MergeFile"))
        {
            string fileName = CheckIncludeFileAttributeValue(element.GetAttribute("url"));
            if (fileName != null)
            {
                definition.IncludedFiles.Add(fileName);
            }
        }
        return definition;
    }
    /// <summary>
    /// Returns null for empty input. Otherwise the value is trimmed and backslashes become forward
    /// slashes. It is rejected if it is then empty, starts with "/", contains ".." anywhere, or has
    /// a colon. For example, " docs\a.htm " gives "docs/a.htm", while "..\x" and "C:\x" both give
    /// null.
    /// </summary>
    private static string CheckIncludeFileAttributeValue(string value)
    {
        if (value.Length == 0)
        {
            return null;
        }
        value = value.Trim().Replace('\\', '/');
        if (((value.Length == 0) || (value[0] == '/')) || (value.Contains("..") || (value.IndexOf(':') != -1)))
        {
            return null;
        }
        return value;
    }
    /// <summary>
    /// With no chminclude/property elements, a single template is added. Its key is a fixed prefix
    /// plus the display name of SourcePath, and its value is SourcePath itself.
    /// </summary>
    private static void LoadTemplates(XmlElement element, EntryDetails details)
    {
        XmlNodeList list = element.SelectNodes("chminclude/property");
        if (list.Count == 0)
        {
            details.IncludeItemList.Add(new RowTemplate("Microsoft HTML Help" + PathHelper.GetDisplayName(details.SourcePath), details.SourcePath));
        }
        else
        {
            IList<RowTemplate> templates = details.IncludeItemList;
            foreach (XmlElement item in list)
            {
                templates.Add(new RowTemplate(item.GetAttribute("key"), AttributeReader.ReadString(item, "value")));
            }
        }
    }
    /// <summary>
    /// With no matching column elements, one hidden default column is created for the first
    /// template's key. Otherwise each element with a non-blank key becomes a column, and blank ones
    /// are skipped. The method throws if the column list is still empty at the end. Visible and
    /// sortable default to true, and required defaults to false.
    /// </summary>
    private static IList<ColumnInfo> LoadColumns(XmlElement element, EntryDetails details)
    {
        XmlNodeList list = element.SelectNodes(StringTable.Get(1483885332));
        if (list.Count == 0)
        {
            IList<ColumnInfo> defaults = details.Columns;
            ColumnInfo column = new ColumnInfo(StringTable.Get(1483885812), details.IncludeItemList[0].Key, StringTable.Get(1483885766), StringTable.Get(1483907221));
            column.IsVisible = false;
            defaults.Add(column);
            return details.Columns;
        }
        IList<ColumnInfo> columns = details.Columns;
        char[] separators = new char[] { ',', ';', ' ' };
        foreach (XmlElement node in list)
        {
            string name = node.GetAttribute("key");
            if (name.Trim().Length == 0)
            {
                continue;
            }
            string table = node.GetAttribute(StringTable.Get(1483921114)).Trim();
            // A blank table attribute falls back to the first template's key, so IncludeItemList
            // must hold at least one entry.
            ColumnInfo column = new ColumnInfo(name, (table.Length > 0) ? table : details.IncludeItemList[0].Key, node.GetAttribute("value"), node.GetAttribute(StringTable.Get(1483910937)));
            if (!ValueConverter.ParseBool(node.GetAttribute(StringTable.Get(1483920954)), true))
            {
                column.IsVisible = false;
            }
            if (node.HasAttribute(StringTable.Get(1483921041)))
            {
                column.Format = node.GetAttribute(StringTable.Get(1483921041));
            }
            if (node.HasAttribute(StringTable.Get(1483921038)))
            {
                column.Alignment = node.GetAttribute(StringTable.Get(1483921038));
            }
            if (ValueConverter.ParseBool(node.GetAttribute(StringTable.Get(1483885773)), false))
            {
                column.IsKey = true;
            }
            column.IsSortable = AttributeReader.Read(node, StringTable.Get(1483885788), true);
            if (node.HasAttribute(StringTable.Get(1483920997)))
            {
                column.DataType = node.GetAttribute(StringTable.Get(1483920997));
            }
            if (node.HasAttribute(StringTable.Get(1483921020)))
            {
                column.DataSource = node.GetAttribute(StringTable.Get(1483921020));
                // When a data source is given without a data type, a fixed fallback type is filled
                // in.
                if (string.IsNullOrEmpty(column.DataType))
                {
                    column.DataType = StringTable.Get(1483885737);
                }
            }
            if (node.HasAttribute(StringTable.Get(1483907668)))
            {
                column.Description = node.GetAttribute(StringTable.Get(1483907668));
            }
            if (node.HasAttribute(StringTable.Get(1483908009)))
            {
                column.DefaultValue = node.GetAttribute(StringTable.Get(1483908009));
            }
            column.IsRequired = AttributeReader.Read(node, StringTable.Get(1483908066), false);
            if (node.HasAttribute(StringTable.Get(1483907770)))
            {
                // Parts are split on comma, semicolon and space, and each is turned from 1-based
                // to 0-based. Parts that are empty, non-numeric, zero or over 255 are dropped. For
                // example, "1, 3;x" splits into "1", "", "3" and "x", which keeps "0" and "2".
                string[] parts = node.GetAttribute(StringTable.Get(1483907770)).Split(separators);
                List<string> indexes = new List<string>(parts.Length);
                foreach (string part in parts)
                {
                    byte number;
                    if (byte.TryParse(part, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out number) && (number > 0))
                    {
                        number = (byte) (number - 1);
                        indexes.Add(number.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                column.Indexes = string.Join(StringTable.Get(1483919386), indexes.ToArray());
            }
            List<SortCriterion> items = new List<SortCriterion>();
            // Criteria are read into a scratch list and handed over one at a time through
            // AddSortCriterion, rather than being written into the column directly.
            SortCriteriaReader.Read(node, items);
            foreach (SortCriterion item in items)
            {
                column.AddSortCriterion(item);
            }
            columns.Add(column);
        }
        if (columns.Count == 0)
        {
            throw new XsltException(StringTable.Get(1483885758));
        }
        return columns;
    }
    /// <summary>
    /// Returns the first attribute among names, in the given order, that is present on the element.
    /// Otherwise it returns defaultValue.
    /// </summary>
    private static string DefaultXmlValue(XmlElement element, string defaultValue, params string[] names)
    {
        foreach (string str in names)
        {
            if (element.HasAttribute(str))
            {
                return element.GetAttribute(str);
            }
        }
        return defaultValue;
    }

    internal static int DefaultXmlValue(XmlElement element, string name)
    {
        int num;
        // If the attribute is missing or is not an integer, TryParse leaves num at 0, so 0 is
        // returned.
        int.TryParse(element.GetAttribute(name), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out num);
        return num;
    }

    internal string ResolvePath(string path)
    {
        // Rooted paths are returned unchanged. A project loaded from a plain file resolves against
        // Directory. A package-loaded project appends to the package path itself, so "proj\h.qhp"
        // with "a.htm" gives "proj\h.qhp\a.htm".
        return Path.IsPathRooted(path) ? path : (string.IsNullOrEmpty(this.EntryName) ? (this.Directory + path) : (this.FilePath + @"\" + path));
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

/// <summary>
/// 程序持有的库代码：没有哪个作业的测试走到的公开操作。
/// </summary>
public class LibraryTests
{
    private sealed class Row
    {
        public bool On;
    }

    [Fact]
    public void UnicodeRangeEnumeratesItsCodePointsAgainAfterReset()
    {
        IEnumerable<int> range = new UnicodeRange("CJK", 0x4E00, 3);
        Assert.Equal(new[] { 0x4E00, 0x4E01, 0x4E02 }, range.ToArray());
        IEnumerator<int> codes = range.GetEnumerator();
        while (codes.MoveNext()) { }
        codes.Reset();
        Assert.True(codes.MoveNext());
        Assert.Equal(0x4E00, codes.Current);
    }

    [Fact]
    public void ViewSettingsAndTheirRouteOptionsSurviveARestart()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        BlockContext context = new BlockContext(folder);
        context.Load();
        ViewSettings view = context.GetViewSettings();
        view.ShowGrid(true);
        view.AllowClose(false);
        view.Detail().SetUsesLowerBound(true);
        view.Detail().SetMaxCount((byte)3);
        view.Detail().SetRequiresTail(false);
        context.Save();
        BlockContext restarted = new BlockContext(folder);
        restarted.Load();
        view = restarted.GetViewSettings();
        Assert.True(view.ShowGrid());
        Assert.False(view.AllowClose());
        Assert.True(view.AllowMove());
        Assert.True(view.Detail().UsesLowerBound());
        Assert.False(view.Detail().UsesUpperBound());
        Assert.Equal(3, view.Detail().GetMaxCount());
        Assert.True(view.Detail().RequiresHead());
        Assert.False(view.Detail().RequiresTail());
        Directory.Delete(folder, true);
    }

    [Fact]
    public void FontSettingsFindTheStyleOfABlockAndInitializeResetsThem()
    {
        FontSettings settings = new FontSettings();
        Assert.Equal(Color.DarkBlue, settings.FindStyle(Dict.UnihanBlock.ExtA).Color());
        Assert.Equal(Color.DarkGray, settings.FindStyle(Dict.UnihanBlock.NoneCjk).Color());
        settings.FindStyle(Dict.UnihanBlock.ExtA).SetColor(Color.Red);
        settings.InitializeStyles();
        Assert.Equal(7, settings.GetBlockStyles().Count);
        Assert.Equal(Color.DarkBlue, settings.FindStyle(Dict.UnihanBlock.ExtA).Color());
    }

    [Fact]
    public void FontSettingsSurviveARestart()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        BlockContext context = new BlockContext(folder);
        context.Load();
        FontSettings settings = context.GetFontSettings();
        settings.FindStyle(Dict.UnihanBlock.ExtB).SetFontName("Noto Serif CJK SC");
        settings.FindStyle(Dict.UnihanBlock.ExtB).SetColor(Color.Red);
        settings.SetPositionMode(PositionMode.Below);
        settings.SetPersonalTextFontSize(20);
        settings.SetPageScale(10);
        settings.SetTextForeColor(Color.Blue);
        context.Save();
        BlockContext restarted = new BlockContext(folder);
        restarted.Load();
        settings = restarted.GetFontSettings();
        Assert.Equal("Noto Serif CJK SC", settings.FindStyle(Dict.UnihanBlock.ExtB).FontName());
        Assert.Equal(Color.Red.ToArgb(), settings.FindStyle(Dict.UnihanBlock.ExtB).Color().ToArgb());
        Assert.Equal(PositionMode.Below, settings.GetPositionMode());
        Assert.Equal(20, settings.PersonalTextFontSize());
        Assert.Equal(10, settings.PageScale());
        Assert.Equal(Color.Blue.ToArgb(), settings.TextForeColor().ToArgb());
        Directory.Delete(folder, true);
    }

    [Fact]
    public void SettingsComeBackThroughTheXmlSerializer()
    {
        T RoundTrip<T>(T settings)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            StringWriter text = new StringWriter();
            serializer.Serialize(text, settings);
            return (T)serializer.Deserialize(new StringReader(text.ToString()));
        }
        UserSettings user = new UserSettings();
        user.SetUseUserIndex(true);
        user.SetSetting(Files.WIN_MINCHO_10_1_BOX, "/fonts/mincho.ttf");
        user = RoundTrip(user);
        Assert.True(user.GetUseUserIndex());
        Assert.Equal("/fonts/mincho.ttf", user.GetSetting(Files.WIN_MINCHO_10_1_BOX));
        FontSettings font = new FontSettings();
        font.SetPageScale(150);
        Assert.Equal(150, RoundTrip(font).PageScale());
        ExportSettings export = new ExportSettings();
        export.SetFontName("Noto Serif CJK SC");
        Assert.Equal("Noto Serif CJK SC", RoundTrip(export).GetFontName());
    }

    [Fact]
    public void CheckBoxRendererDrawsTheRowsCheckState()
    {
        CharacterListView list = new CharacterListView { View = View.Details };
        CharacterColumnHeader on = new CharacterColumnHeader { Width = 40 };
        on.CheckBoxes = true;
        on.SetTextProvider(row => ((Row)row).On);
        list.AllColumns.Add(on);
        list.GetColumns().Add(on);
        Row[] rows = { new Row { On = true }, new Row() };
        list.SetItems(rows);
        int[] dark = rows.Select((row, i) =>
        {
            using (Bitmap bitmap = new Bitmap(40, 20))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                ListEntry entry = list.GetItems()[i];
                var e = new DrawListViewSubItemEventArgs(graphics, new Rectangle(0, 0, 40, 20), entry, entry.SubItems[0], i, 0, on, 0);
                Assert.True(new CheckStateRenderer().DrawSubItem(e, graphics, e.Bounds, row));
                Assert.Equal(SystemColors.Window.ToArgb(), bitmap.GetPixel(1, 1).ToArgb());
                int count = 0;
                for (int x = 0; x < 40; x++)
                    for (int y = 0; y < 20; y++)
                        if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f) count++;
                return count;
            }
        }).ToArray();
        Assert.True(dark[0] > dark[1], "check mark");
    }
}

using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using SOLVETRA.Application;
using SOLVETRA.IO.Parsers;
using Xunit;
using static Tests.Folders;

namespace Tests
{
    public class CoreTests
    {
        [Fact]
        public void IniFileLoadsIncludesQueriesAndSavesForReload()
        {
            string dir = NewFolder();
            File.WriteAllText(Path.Combine(dir, "main.ini"), "top = 1\n[main]\nname = first\n#include extra.ini\n");
            File.WriteAllText(Path.Combine(dir, "extra.ini"), "[extra]\nValue = 2.5\n");
            IniFile ini = new IniFile();
            ini.ReadFromFile(Path.Combine(dir, "main.ini"));
            // Keys before the first header are read back under the section name "@".
            Assert.Equal("1", ini.GetFromSection("@", "top"));
            Assert.Equal("first", ini.GetFromSection("main", "name"));
            // The included file writes Value, so the key lookup must ignore case and the included
            // sections must join the same IniFile.
            Assert.Equal("2.5", ini.GetFromSection("extra", "value"));
            Assert.Null(ini.GetFromSection("main", "missing"));

            // Quotes and an equals sign in a value must survive a save and a reload unchanged.
            ini.IniData["main"]["name"] = "with \"quotes\" = kept";
            // The folder sub does not exist yet, so SaveToFile has to create it.
            string saved = Path.Combine(dir, "sub", "saved.ini");
            ini.SaveToFile(saved);
            IniFile reloaded = new IniFile();
            reloaded.ReadFromFile(saved);
            Assert.Equal("with \"quotes\" = kept", reloaded.GetFromSection("main", "name"));
            Assert.Equal("1", reloaded.GetFromSection("@", "top"));
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // Under de-DE the comma is the decimal separator, so GetDecimal must still read 2.5 as
            // 2.5, not 25.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try { Assert.Equal(2.5m, reloaded.GetDecimal(reloaded.GetFromSection("extra", "value"))); }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }

            // A bare file name must also save; it lands in the working directory.
            ini.SaveToFile("plain.ini");
            Assert.True(File.Exists("plain.ini"));
            File.Delete("plain.ini");
            File.WriteAllText(Path.Combine(dir, "self.ini"), "[main]\nname = a\n#include self.ini\n");
            // A file that includes itself must not loop forever; the read gets 10 seconds.
            Assert.True(System.Threading.Tasks.Task.Run(() => ini.ReadFromFile(Path.Combine(dir, "self.ini"))).Wait(10000));
            Assert.Equal("a", ini.GetFromSection("main", "name"));
        }

        [Fact]
        public void LocaleManagerSwitchesLocalesAndLooksUpStrings()
        {
            string dir = NewFolder();
            File.WriteAllText(Path.Combine(dir, "index.ini"), "[en]\nlanguage = English\nlocalefile = en.ini\n[de]\nlanguage = Deutsch\nlocalefile = de.ini\n");
            // The file holds a backslash and n, which the lookup turns into a line break.
            File.WriteAllText(Path.Combine(dir, "en.ini"), "[misc]\nhello = Hello\\nworld\n[controls]\nform_colName = Title\n");
            File.WriteAllText(Path.Combine(dir, "de.ini"), "[misc]\nhello = Hallo\\nWelt\n");
            LocaleManager locales = new LocaleManager(Path.Combine(dir, "index.ini"));
            Assert.Equal(new[] { "en", "de" }, locales.RegisteredLocales);
            Assert.Equal("Deutsch", locales.GetLanguageString("de"));

            locales.CurrentLocale = "de";
            Assert.Equal("Hallo\nWelt", locales.GetLocaleStringFromSection("misc", "hello"));
            locales.CurrentLocale = "en";
            Assert.Equal("Hello\nworld", locales.GetLocaleStringFromSection("misc", "hello"));
            // A missing key comes back as its name after a question mark.
            Assert.Equal("?missing", locales.GetLocaleStringFromSection("misc", "missing"));
            // An unregistered locale is refused and en stays current.
            locales.CurrentLocale = "fr";
            Assert.Equal("en", locales.CurrentLocale);

            // A grid shown as a layout (card) view has its columns translated too.
            LayoutView view = new LayoutView();
            view.Columns.Add(new GridColumn { Name = "colName", Caption = "Name" });
            Form form = new Form { Name = "form" };
            // The caption is found under [controls] as form name, underscore, column name:
            // form_colName.
            form.Controls.Add(new GridControl { Name = "grid", MainView = view });
            SOLVETRA.ApplicationObject application = SOLVETRA.ApplicationObject.CurrentApplication;
            SOLVETRA.ApplicationObject.CurrentApplication = new SOLVETRA.ApplicationObject { LocaleManager = locales };
            try { locales.SetLanguageStringsForControls(form, 0); }
            finally { SOLVETRA.ApplicationObject.CurrentApplication = application; }
            Assert.Equal("Title", view.Columns[0].Caption);

            // An index the parser rejects (a header cut short) leaves a manager without locales.
            File.WriteAllText(Path.Combine(dir, "bad.ini"), "[\nlanguage = English\n");
            LocaleManager empty = new LocaleManager(Path.Combine(dir, "bad.ini"));
            Assert.Empty(empty.RegisteredLocales);
            Assert.Equal("?hello", empty.GetLocaleStringFromSection("misc", "hello"));
        }

        [Fact]
        public void PathCombineKeepsLaterPartsBelowTheFirst()
        {
            // Leading slashes and backslashes on later parts are dropped, so all stay below a;
            // System.IO.Path.Combine would restart at a rooted part.
            Assert.Equal(Path.Combine("a", "b", "c"), SOLVETRA.IO.Path.Combine("a", "/b", "\\c"));
            Assert.Equal(Path.Combine(Application.StartupPath, "templates", "x.html"),
                SOLVETRA.IO.Path.CombineWithApplicationStartupPath("templates", "x.html"));
        }
    }
}

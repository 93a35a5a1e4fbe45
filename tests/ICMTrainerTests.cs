using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;

using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using ICMTrainerLight;
using Poker;
using SOLVETRA;
using SOLVETRA.Flash;
using SOLVETRA.Windows.Forms.Dialogs;
using Xunit;

namespace Tests
{
    public class ICMTrainerTests
    {
        /// <summary>
        /// Application.StartupPath is the folder of the process's first argument, under the test host
        /// the host's own folder; the program's data lies beside ICMTrainerLight.exe in the test
        /// output, so that path becomes the first argument (a Mono runtime call).
        /// </summary>
        [DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int argc, string[] argv);

        /// <summary>
        /// Runs once before any test of the class, so every Start already sees the startup path.
        /// </summary>
        static ICMTrainerTests()
        {
            mono_runtime_set_main_args(1, new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ICMTrainerLight.exe") });
        }

        /// <summary>
        /// Sets up the application as Program does and shows MainForm; fresh English settings unless kept.
        /// </summary>
        static MainForm Start(bool keepSettings = false)
        {
            if (!keepSettings)
            {
                // Reset and saved so progress from another test does not carry over; English so
                // the captions match the asserted texts.
                MainForm.userSettings.Reset();
                MainForm.userSettings.Language = "en";
                MainForm.userSettings.Save();
            }
            ApplicationObject.CurrentApplication = new ApplicationObject();
            ApplicationObject.CurrentApplication.LocaleManager = new SOLVETRA.Application.LocaleManager(SOLVETRA.IO.Path.CombineWithApplicationStartupPath("locale", "index.ini"));
            SplashscreenImageOnly splashscreen = new SplashscreenImageOnly(SOLVETRA.IO.Path.CombineWithApplicationStartupPath("images", "splashscreen.png"));
            ApplicationObject.CurrentApplication.Splashscreen = splashscreen;
            splashscreen.Show();
            MainForm form = new MainForm();
            form.Show();
            // Processes pending messages so the form has finished loading before it is inspected.
            Application.DoEvents();
            return form;
        }

        static T Get<T>(object o, string field)
        {
            // A renamed field makes GetField return null and this line throw.
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void Click(MainForm form, string button)
        {
            Get<SimpleButton>(form, button).PerformClick();
        }

        static XtraTabPage Page(MainForm form)
        {
            return Get<XtraTabControl>(form, "xtraTabControlPS").SelectedTabPage;
        }

        static ToolStripMenuItem Menu(Form form, params string[] path)
        {
            ToolStripItemCollection items = form.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                // Each parent is opened before its items are searched, since the Language menu
                // fills its items on opening.
                item?.ShowDropDown();
                // First throws when no item has the text.
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text == text);
                items = item.DropDownItems;
            }
            return item;
        }

        /// <summary>
        /// From the lesson overview, plays a run of lesson 1, answering hand i right when right(i).
        /// </summary>
        static void PlayRun(MainForm form, Func<int, bool> right)
        {
            Click(form, "simpleButtonStartLection");
            // A lesson run is ten hands.
            for (int i = 0; i < 10; i++)
            {
                Assert.True(Get<PanelControl>(form, "panelControlAction").Visible);
                bool push = Get<ICMSituation>(form, "icmSituationActual").CorrectAction == ICMSituation.Action.Push;
                // The right button when right(i) holds, the other one otherwise.
                Click(form, push == right(i) ? "simpleButtonPush" : "simpleButtonFold");
                Click(form, "simpleButtonNextHand");
            }
            Assert.Same(Get<XtraTabPage>(form, "xtraTabPageLectionResult"), Page(form));
        }

        [Fact]
        public void StartsOnTheStartPageAndEnablesTrainingOnceTheTableIsInitialised()
        {
            using (MainForm form = Start())
            {
                Assert.Same(Get<XtraTabPage>(form, "xtraTabPageStart"), Page(form));
                Assert.True(Get<SimpleButton>(form, "simpleButtonStartTraining").Enabled);
                Assert.True(Get<SimpleButton>(form, "simpleButtonStartLection").Enabled);
                Assert.True(Get<PanelControl>(form, "panelControlLections").Enabled);
            }
        }

        [Fact]
        public void LanguageMenuListsBothLocalesAndGermanChangesTheCaptions()
        {
            using (MainForm form = Start())
            {
                ToolStripMenuItem language = Menu(form, "Extras", "Language");
                language.ShowDropDown();
                // Opening again must not add bar items a second time.
                int items = Get<DevExpress.XtraBars.BarManager>(form, "barManagerPS").Items.Count;
                language.HideDropDown();
                language.ShowDropDown();
                Assert.Equal(items, Get<DevExpress.XtraBars.BarManager>(form, "barManagerPS").Items.Count);
                Assert.Equal(new[] { "English", "Deutsch" }, language.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                // Index 1 is Deutsch.
                language.DropDownItems[1].PerformClick();
                Assert.Equal("Datei", form.MainMenuStrip.Items[0].Text);
                Assert.Equal("Weiter zum Training", Get<SimpleButton>(form, "simpleButtonStartTraining").Text);
            }
        }

        [Fact]
        public void AboutBoxOpensWithTheVersion()
        {
            using (MainForm form = Start())
            {
                string version = null;
                // PerformClick blocks while the About box is modal; a forms timer still ticks in
                // that loop, reads the version and closes the box.
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    AboutBox box = Application.OpenForms.OfType<AboutBox>().FirstOrDefault();
                    if (box != null)
                    {
                        // Stopped first so a later tick does not act again.
                        timer.Stop();
                        version = Get<LabelControl>(box, "labelControlVersion").Text;
                        box.Close();
                    }
                };
                timer.Start();
                Menu(form, "Help", "About...").PerformClick();
                Assert.Equal("Version 1.0", version);
            }
        }

        [Fact]
        public void FileCloseSavesTheSettings()
        {
            using (MainForm form = Start())
            {
                Menu(form, "File", "Close").PerformClick();
                Assert.True(form.IsDisposed);
            }
            Settings saved = new Settings();
            // Fresh settings after close: no last lesson, and one status per lesson, 10 in all.
            Assert.Equal(0, saved.LastLection);
            Assert.Equal(10, saved.LectionStatus.Count);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LessonOneRunPassesAndOpensLessonTwoOnlyWhenAnsweredRight(bool right)
        {
            using (MainForm form = Start())
            {
                Click(form, "simpleButtonStartTraining");
                PlayRun(form, i => right);
                Click(form, "simpleButtonBackToMenu");
                // All answers right leave lesson 1 at status 3, all wrong at 2.
                Assert.Equal(right ? 3 : 2, Get<List<int>>(form, "lectionStatus")[0]);
                Assert.Equal(right, Get<SimpleButton>(form, "simpleButtonLection2").Enabled);
            }
        }

        [Fact]
        public void ReviewOfADealtHandShowsItsStoredVerdictAndLeadsBackToTheResult()
        {
            using (MainForm form = Start())
            {
                Click(form, "simpleButtonStartTraining");
                // Hand 3 alone is answered wrong.
                PlayRun(form, i => i != 3);
                foreach (int hand in new[] { 3, 4 })
                {
                    // A link of the form about:blank;n opens hand n for review, and the navigation
                    // itself is cancelled.
                    WebBrowserNavigatingEventArgs e = new WebBrowserNavigatingEventArgs(new Uri("about:blank;" + hand), "");
                    // OnNavigating is protected, so it is called through reflection.
                    typeof(WebBrowser).GetMethod("OnNavigating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<WebBrowser>(form, "webBrowserLectionResult"), new object[] { e });
                    Assert.True(e.Cancel);
                    Assert.Equal(hand == 3 ? "Your decision was wrong." : "Your decision was right.", Get<LabelControl>(form, "labelControlDecision").Text);
                    Click(form, "simpleButtonNextHand");
                    Assert.Same(Get<XtraTabPage>(form, "xtraTabPageLectionResult"), Page(form));
                }
            }
        }

        [Fact]
        public void ClosingSavesProgressAndTheNextStartRestoresIt()
        {
            List<int> status;
            List<List<int>> correct;
            using (MainForm form = Start())
            {
                Click(form, "simpleButtonStartTraining");
                // Even hands right gives correct[0] = 0, 2, 4, 6, 8: hands count from 0.
                PlayRun(form, i => i % 2 == 0);
                status = new List<int>(Get<List<int>>(form, "lectionStatus"));
                correct = Get<List<List<int>>>(form, "correctHandsOfLection").Select(l => new List<int>(l)).ToList();
                form.Close();
            }
            // Settings are kept so the saved progress is read back.
            using (MainForm form = Start(true))
            {
                Assert.Equal(status, Get<List<int>>(form, "lectionStatus"));
                Assert.Equal(correct, Get<List<List<int>>>(form, "correctHandsOfLection"));
                Assert.Equal(new[] { 0, 2, 4, 6, 8 }, correct[0]);
                Assert.Same(Get<XtraTabPage>(form, "xtraTabPageLection"), Page(form));
            }
        }

        [Fact]
        public void HandSentForAHeroInTheSmallBlindHoldsEachSeatOnceAndEndsInTheHighlight()
        {
            using (MainForm form = Start())
            {
                // The hero at index 1 posts the 50 small blind; index 2 posts the 100 big blind.
                ICMSituation hand = new ICMSituation { PlayerStacks = { 1500, 1450, 900 }, PlayerBets = { 0, 50, 100 }, SmallBlind = 50, BigBlind = 100, HeroIndex = 1, HeroCards = "AhKd", HeroPushRange = "Any two" };
                form.ShowICMSituationInTable(hand, 0);
                string xml = Get<FlashTable>(form, "flashTableICM").Controls[0].Text;
                Assert.EndsWith("<highlight player=\"Hero\" /></gameflow></hand>", xml);
                List<XElement> players = XDocument.Parse(xml).Root.Element("setup").Elements("player").ToList();
                Assert.Equal(new[] { "1", "2", "3" }, players.Select(p => (string)p.Attribute("seat")));
                Assert.Equal("Hero", (string)players.Single(p => (string)p.Attribute("hero") == "true").Attribute("name"));
            }
        }

        /// <summary>
        /// True when cards such as "AhKd" lie in a range such as "22+, A2s+, K9o+" or "Any two".
        /// </summary>
        static bool InRange(string range, string cards)
        {
            // Ranks run from 2 to A; the hand string holds rank, suit, rank, suit.
            const string ranks = "23456789TJQKA";
            int a = ranks.IndexOf(cards[0]), b = ranks.IndexOf(cards[2]), high = Math.Max(a, b), low = Math.Min(a, b);
            // AhKd lies in no token of "22+, A2s+, K9o+": it is no pair, A2s+ needs suited cards,
            // and K9o+ needs K as the high card.
            foreach (string token in range.Split(new[] { ", " }, StringSplitOptions.None))
            {
                int th = ranks.IndexOf(token[0]), tl = ranks.IndexOf(token[1]);
                bool plus = token.EndsWith("+");
                // A pair token matches a pair of that rank, or above it with "+"; other tokens
                // need the same high card, the right suitedness and a low card equal to the
                // token's, or at least it with "+".
                if (token == "Any two"
                    || th == tl && high == low && (plus ? high >= th : high == th)
                    || th != tl && high == th && low != high && (cards[1] == cards[3]) == (token[2] == 's') && (plus ? low >= tl : low == tl))
                {
                    return true;
                }
            }
            return false;
        }

        [Fact]
        public void EveryShippedHandLoadsAndItsCorrectActionAgreesWithItsRange()
        {
            // The form is built but not shown; only the hand counts are needed.
            using (MainForm form = new MainForm())
            {
                form.InitNumberOfHands();
                List<int> possible = Get<List<int>>(form, "numberOfHandsListPossible");
                for (int lection = 1; lection <= 10; lection++)
                {
                    string folder = SOLVETRA.IO.Path.CombineWithApplicationStartupPath("lections", lection.ToString());
                    // Each lesson folder holds exactly the listed number of hands, named 1.xml
                    // upward.
                    Assert.Equal(possible[lection - 1], Directory.GetFiles(folder, "*.xml").Length);
                    for (int k = 1; k <= possible[lection - 1]; k++)
                    {
                        ICMSituation hand = form.LoadICMSituationFromXML(Path.Combine(folder, k + ".xml"));
                        Assert.InRange(hand.PlayerStacks.Count, 2, 9);
                        Assert.Equal(hand.PlayerStacks.Count, hand.PlayerBets.Count);
                        Assert.InRange(hand.HeroIndex, 0, hand.PlayerStacks.Count - 1);
                        Assert.True(hand.BigBlind > hand.SmallBlind && hand.SmallBlind > 0);
                        // Push is correct exactly when the hero's cards lie in the push range.
                        Assert.Equal(InRange(hand.HeroPushRange, hand.HeroCards) ? ICMSituation.Action.Push : ICMSituation.Action.Fold, hand.CorrectAction);
                    }
                }
            }
        }
    }
}

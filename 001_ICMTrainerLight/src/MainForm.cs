using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;

using Poker;
using GamePositions = Poker.Player.GamePositions;
using PlayerAction = Poker.Player.PlayerAction;
using GamePlayerInfo = Poker.Information.GamePlayerInfo;

using SOLVETRA;
using Log = SOLVETRA.Debug.Log;
using MessageBox = System.Windows.Forms.MessageBox;
using SOLVETRA.Windows.Forms.Dialogs;


namespace ICMTrainerLight
{
    /// <summary>
    /// ICMTrainerLight MainForm
    /// </summary>
    public class MainForm : DevExpress.XtraEditors.XtraForm
    {
        public static Settings userSettings = new Settings();

        #region private data

        /// <summary>
        /// numberOfHandsList, numberOfHandsListPossible and numberOfCorrectAnswersNeededList are
        /// indexed by lesson 0 to 9 and must stay in step.
        /// </summary>
        private List<int> numberOfHandsList = new List<int>();
        private List<int> numberOfHandsListPossible = new List<int>();
        private List<int> numberOfCorrectAnswersNeededList = new List<int>();
        /// <summary>
        /// Hand file indices chosen for the current run, in dealing order.
        /// </summary>
        private List<int> handIndexListActual = new List<int>();

        private string helpURL = "http://www.trainer-site.example/{0}/articles/290/";
        private string linkURL = "http://www.trainer-site.example/?referrer=icm.trainerlight";
        private string flashURL = "http://www.adobe.com/shockwave/download/download.cgi?P1_Prod_Version=ShockwaveFlash";
        private bool flashPlayerNotInstalled = false;

        private string imagePath = "";
        private string templateHTML = "";
        /// <summary>
        /// -1 means no lesson was ever selected, so ShowStart shows the start page.
        /// </summary>
        private int lastLection = -1;

        private int lastHand = 0;
        private Poker.ICMSituation icmSituationActual = null;
        /// <summary>
        /// Per lesson, the 0-based positions within the latest run that were answered correctly.
        /// These are not hand file numbers.
        /// </summary>
        private List<List<int>> correctHandsOfLection = new List<List<int>>();
        /// <summary>
        /// One value per lesson that doubles as the imageListLarge index of its button: 5 locked
        /// (white ball), 4 open (yellow ball), 3 passed (apply), 2 failed (close).
        /// </summary>
        private List<int> lectionStatus = new List<int>();

        /// <summary>
        /// Hands of the current run in dealt order, used by the result page and reviews.
        /// </summary>
        private List<Poker.ICMSituation> lastICMSituationList = new List<Poker.ICMSituation>();
        private System.Random randomGenerator = new System.Random();

        /// <summary>
        /// True while a single hand from the result page is shown for review.
        /// </summary>
        private bool showSpecialHand = false;
        private SOLVETRA.IO.File.Cache imageCache = new SOLVETRA.IO.File.Cache();


        #endregion


        #region protected data

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion



        #region private functions

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.defaultLookAndFeelPS = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
            this.imageListLarge = new System.Windows.Forms.ImageList(this.components);
            this.barManagerPS = new DevExpress.XtraBars.BarManager(this.components);
            this.barMenu = new DevExpress.XtraBars.Bar();
            this.barSubItemFile = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemClose = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemExtras = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemLanguage = new DevExpress.XtraBars.BarSubItem();
            this.barCheckItemEnglish = new DevExpress.XtraBars.BarCheckItem();
            this.barSubItemHelp = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemAbout = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItemNew = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItemStatusBar = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonItemShowHelp = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCheckForUpdates = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItemAutoCheckForUpdates = new DevExpress.XtraBars.BarCheckItem();
            this.xtraTabPageLectionResult = new DevExpress.XtraTab.XtraTabPage();
            this.panelControlLectionResult = new DevExpress.XtraEditors.PanelControl();
            this.simpleButtonRepeatLection = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonBackToMenu = new DevExpress.XtraEditors.SimpleButton();
            this.webBrowserLectionResult = new System.Windows.Forms.WebBrowser();
            this.xtraTabPageTraining = new DevExpress.XtraTab.XtraTabPage();
            this.panelControlTraining = new DevExpress.XtraEditors.PanelControl();
            this.flashTableICM = new SOLVETRA.Flash.FlashTable();
            this.simpleButtonNextHand = new DevExpress.XtraEditors.SimpleButton();
            this.panelControlAction = new DevExpress.XtraEditors.PanelControl();
            this.simpleButtonPush = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonFold = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlActualLectionAndHand = new DevExpress.XtraEditors.LabelControl();
            this.labelControlDecide = new DevExpress.XtraEditors.LabelControl();
            this.labelControlBackToMenu = new DevExpress.XtraEditors.LabelControl();
            this.panelControlResult = new DevExpress.XtraEditors.PanelControl();
            this.labelControlHandrangeOffsuited = new DevExpress.XtraEditors.LabelControl();
            this.labelControlHandrangeSuited = new DevExpress.XtraEditors.LabelControl();
            this.labelControlHandrangePairs = new DevExpress.XtraEditors.LabelControl();
            this.labelControlOtherCards = new DevExpress.XtraEditors.LabelControl();
            this.pictureBoxIncorrect = new System.Windows.Forms.PictureBox();
            this.pictureBoxCorrect = new System.Windows.Forms.PictureBox();
            this.labelControlDecision = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPageLection = new DevExpress.XtraTab.XtraTabPage();
            this.panelControlLection = new DevExpress.XtraEditors.PanelControl();
            this.panelControlSummary = new DevExpress.XtraEditors.PanelControl();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelControlHint = new DevExpress.XtraEditors.LabelControl();
            this.labelControlSummary = new DevExpress.XtraEditors.LabelControl();
            this.panelControlLections = new DevExpress.XtraEditors.PanelControl();
            this.simpleButtonLection10 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonLection9 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonLection8 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonLection7 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonLection6 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonLection5 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonLection4 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonLection3 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonLection2 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonLection1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonStartLection = new DevExpress.XtraEditors.SimpleButton();
            this.webBrowserLection = new System.Windows.Forms.WebBrowser();
            this.xtraTabPageStart = new DevExpress.XtraTab.XtraTabPage();
            this.panelControlStart = new DevExpress.XtraEditors.PanelControl();
            this.simpleButtonStartTraining = new DevExpress.XtraEditors.SimpleButton();
            this.webBrowserStart = new System.Windows.Forms.WebBrowser();
            this.xtraTabControlPS = new DevExpress.XtraTab.XtraTabControl();
            this.webBrowserTraining = new System.Windows.Forms.WebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerPS)).BeginInit();
            this.xtraTabPageLectionResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlLectionResult)).BeginInit();
            this.panelControlLectionResult.SuspendLayout();
            this.xtraTabPageTraining.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTraining)).BeginInit();
            this.panelControlTraining.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlAction)).BeginInit();
            this.panelControlAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlResult)).BeginInit();
            this.panelControlResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIncorrect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCorrect)).BeginInit();
            this.xtraTabPageLection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlLection)).BeginInit();
            this.panelControlLection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlSummary)).BeginInit();
            this.panelControlSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlLections)).BeginInit();
            this.panelControlLections.SuspendLayout();
            this.xtraTabPageStart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlStart)).BeginInit();
            this.panelControlStart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlPS)).BeginInit();
            this.xtraTabControlPS.SuspendLayout();
            this.SuspendLayout();
            // 
            // defaultLookAndFeelPS
            // 
            this.defaultLookAndFeelPS.LookAndFeel.SkinName = "Black";
            // 
            // imageListSmall
            // 
            this.imageListSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSmall.ImageStream")));
            this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSmall.Images.SetKeyName(0, "1_files.ico");
            this.imageListSmall.Images.SetKeyName(1, "1_close.ico");
            this.imageListSmall.Images.SetKeyName(2, "1_help.ico");
            this.imageListSmall.Images.SetKeyName(3, "1_about.ico");
            this.imageListSmall.Images.SetKeyName(4, "1_web.ico");
            // 
            // imageListLarge
            // 
            this.imageListLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLarge.ImageStream")));
            this.imageListLarge.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLarge.Images.SetKeyName(0, "1_help.ico");
            this.imageListLarge.Images.SetKeyName(1, "1_about.ico");
            this.imageListLarge.Images.SetKeyName(2, "1_close.ico");
            this.imageListLarge.Images.SetKeyName(3, "1_bt_apply.ico");
            this.imageListLarge.Images.SetKeyName(4, "1_ball_yellow.ico");
            this.imageListLarge.Images.SetKeyName(5, "1_ball_white.ico");
            this.imageListLarge.Images.SetKeyName(6, "back_menu.ico");
            this.imageListLarge.Images.SetKeyName(7, "continue.ico");
            this.imageListLarge.Images.SetKeyName(8, "2_refresh.ico");
            // 
            // barManagerPS
            // 
            this.barManagerPS.AllowCustomization = false;
            this.barManagerPS.AllowMoveBarOnToolbar = false;
            this.barManagerPS.AllowQuickCustomization = false;
            this.barManagerPS.AllowShowToolbarsPopup = false;
            this.barManagerPS.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barMenu});
            this.barManagerPS.DockControls.Add(this.barDockControlTop);
            this.barManagerPS.DockControls.Add(this.barDockControlBottom);
            this.barManagerPS.DockControls.Add(this.barDockControlLeft);
            this.barManagerPS.DockControls.Add(this.barDockControlRight);
            this.barManagerPS.Form = this;
            this.barManagerPS.Images = this.imageListSmall;
            this.barManagerPS.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barSubItemFile,
            this.barButtonItemNew,
            this.barButtonItemClose,
            this.barSubItemLanguage,
            this.barCheckItemEnglish,
            this.barStaticItemStatusBar,
            this.barSubItemHelp,
            this.barButtonItemShowHelp,
            this.barButtonItemAbout,
            this.barSubItemExtras,
            this.barButtonItemCheckForUpdates,
            this.barCheckItemAutoCheckForUpdates});
            this.barManagerPS.LargeImages = this.imageListLarge;
            this.barManagerPS.MainMenu = this.barMenu;
            this.barManagerPS.MaxItemId = 16;
            // 
            // barMenu
            // 
            this.barMenu.BarName = "Menu";
            this.barMenu.DockCol = 0;
            this.barMenu.DockRow = 0;
            this.barMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemExtras),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemHelp)});
            this.barMenu.OptionsBar.AllowQuickCustomization = false;
            this.barMenu.OptionsBar.DrawDragBorder = false;
            this.barMenu.OptionsBar.MultiLine = true;
            this.barMenu.OptionsBar.UseWholeRow = true;
            this.barMenu.Text = "Menu";
            // 
            // barSubItemFile
            // 
            this.barSubItemFile.Caption = "File";
            this.barSubItemFile.Id = 0;
            this.barSubItemFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemClose, true)});
            this.barSubItemFile.Name = "barSubItemFile";
            // 
            // barButtonItemClose
            // 
            this.barButtonItemClose.Caption = "Close";
            this.barButtonItemClose.Id = 2;
            this.barButtonItemClose.ImageIndex = 1;
            this.barButtonItemClose.Name = "barButtonItemClose";
            this.barButtonItemClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemClose_ItemClick);
            // 
            // barSubItemExtras
            // 
            this.barSubItemExtras.Caption = "Extras";
            this.barSubItemExtras.Id = 13;
            this.barSubItemExtras.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemLanguage)});
            this.barSubItemExtras.Name = "barSubItemExtras";
            // 
            // barSubItemLanguage
            // 
            this.barSubItemLanguage.Caption = "Language";
            this.barSubItemLanguage.Id = 5;
            this.barSubItemLanguage.ImageIndex = 4;
            this.barSubItemLanguage.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemEnglish)});
            this.barSubItemLanguage.Name = "barSubItemLanguage";
            this.barSubItemLanguage.Popup += new System.EventHandler(this.barSubItemLanguage_Popup);
            // 
            // barCheckItemEnglish
            // 
            this.barCheckItemEnglish.Caption = "English";
            this.barCheckItemEnglish.Checked = true;
            this.barCheckItemEnglish.Id = 6;
            this.barCheckItemEnglish.Name = "barCheckItemEnglish";
            // 
            // barSubItemHelp
            // 
            this.barSubItemHelp.Caption = "Help";
            this.barSubItemHelp.Id = 10;
            this.barSubItemHelp.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAbout, true)});
            this.barSubItemHelp.Name = "barSubItemHelp";
            // 
            // barButtonItemAbout
            // 
            this.barButtonItemAbout.Caption = "About...";
            this.barButtonItemAbout.Id = 12;
            this.barButtonItemAbout.ImageIndex = 3;
            this.barButtonItemAbout.Name = "barButtonItemAbout";
            this.barButtonItemAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAbout_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1016, 24);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 734);
            this.barDockControlBottom.Size = new System.Drawing.Size(1016, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 710);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1016, 24);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 710);
            // 
            // barButtonItemNew
            // 
            this.barButtonItemNew.Caption = "New";
            this.barButtonItemNew.Id = 1;
            this.barButtonItemNew.ImageIndex = 0;
            this.barButtonItemNew.Name = "barButtonItemNew";
            // 
            // barStaticItemStatusBar
            // 
            this.barStaticItemStatusBar.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            this.barStaticItemStatusBar.Caption = "Ready.";
            this.barStaticItemStatusBar.Id = 9;
            this.barStaticItemStatusBar.Name = "barStaticItemStatusBar";
            this.barStaticItemStatusBar.TextAlignment = System.Drawing.StringAlignment.Near;
            this.barStaticItemStatusBar.Width = 32;
            // 
            // barButtonItemShowHelp
            // 
            this.barButtonItemShowHelp.Caption = "Show Help...";
            this.barButtonItemShowHelp.Id = 11;
            this.barButtonItemShowHelp.ImageIndex = 2;
            this.barButtonItemShowHelp.Name = "barButtonItemShowHelp";
            this.barButtonItemShowHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemShowHelp_ItemClick);
            // 
            // barButtonItemCheckForUpdates
            // 
            this.barButtonItemCheckForUpdates.Caption = "Check for Updates...";
            this.barButtonItemCheckForUpdates.Id = 14;
            this.barButtonItemCheckForUpdates.Name = "barButtonItemCheckForUpdates";
            // 
            // barCheckItemAutoCheckForUpdates
            // 
            this.barCheckItemAutoCheckForUpdates.Caption = "Automatically check for updates";
            this.barCheckItemAutoCheckForUpdates.Id = 15;
            this.barCheckItemAutoCheckForUpdates.Name = "barCheckItemAutoCheckForUpdates";
            // 
            // xtraTabPageLectionResult
            // 
            this.xtraTabPageLectionResult.Controls.Add(this.panelControlLectionResult);
            this.xtraTabPageLectionResult.Name = "xtraTabPageLectionResult";
            this.xtraTabPageLectionResult.Size = new System.Drawing.Size(1011, 684);
            this.xtraTabPageLectionResult.Text = "LectionResult";
            // 
            // panelControlLectionResult
            // 
            this.panelControlLectionResult.Appearance.BackColor = System.Drawing.Color.White;
            this.panelControlLectionResult.Appearance.Options.UseBackColor = true;
            this.panelControlLectionResult.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlLectionResult.ContentImage = ((System.Drawing.Image)(resources.GetObject("panelControlLectionResult.ContentImage")));
            this.panelControlLectionResult.Controls.Add(this.simpleButtonRepeatLection);
            this.panelControlLectionResult.Controls.Add(this.simpleButtonBackToMenu);
            this.panelControlLectionResult.Controls.Add(this.webBrowserLectionResult);
            this.panelControlLectionResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlLectionResult.Location = new System.Drawing.Point(0, 0);
            this.panelControlLectionResult.Name = "panelControlLectionResult";
            this.panelControlLectionResult.Size = new System.Drawing.Size(1011, 684);
            this.panelControlLectionResult.TabIndex = 9;
            // 
            // simpleButtonRepeatLection
            // 
            this.simpleButtonRepeatLection.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonRepeatLection.Appearance.Options.UseFont = true;
            this.simpleButtonRepeatLection.ImageIndex = 8;
            this.simpleButtonRepeatLection.ImageList = this.imageListLarge;
            this.simpleButtonRepeatLection.Location = new System.Drawing.Point(481, 507);
            this.simpleButtonRepeatLection.Name = "simpleButtonRepeatLection";
            this.simpleButtonRepeatLection.Size = new System.Drawing.Size(150, 50);
            this.simpleButtonRepeatLection.TabIndex = 1;
            this.simpleButtonRepeatLection.Text = "Wiederholen";
            this.simpleButtonRepeatLection.Click += new System.EventHandler(this.simpleButtonRepeatLection_Click);
            // 
            // simpleButtonBackToMenu
            // 
            this.simpleButtonBackToMenu.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonBackToMenu.Appearance.Options.UseFont = true;
            this.simpleButtonBackToMenu.ImageIndex = 7;
            this.simpleButtonBackToMenu.ImageList = this.imageListLarge;
            this.simpleButtonBackToMenu.Location = new System.Drawing.Point(325, 507);
            this.simpleButtonBackToMenu.Name = "simpleButtonBackToMenu";
            this.simpleButtonBackToMenu.Size = new System.Drawing.Size(150, 50);
            this.simpleButtonBackToMenu.TabIndex = 1;
            this.simpleButtonBackToMenu.Text = "Zum Menü";
            this.simpleButtonBackToMenu.Click += new System.EventHandler(this.simpleButtonBackToMenu_Click);
            // 
            // webBrowserLectionResult
            // 
            this.webBrowserLectionResult.AllowWebBrowserDrop = false;
            this.webBrowserLectionResult.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserLectionResult.Location = new System.Drawing.Point(195, 121);
            this.webBrowserLectionResult.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserLectionResult.Name = "webBrowserLectionResult";
            this.webBrowserLectionResult.ScriptErrorsSuppressed = true;
            this.webBrowserLectionResult.ScrollBarsEnabled = false;
            this.webBrowserLectionResult.Size = new System.Drawing.Size(562, 454);
            this.webBrowserLectionResult.TabIndex = 0;
            this.webBrowserLectionResult.WebBrowserShortcutsEnabled = false;
            this.webBrowserLectionResult.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowserLectionResult_Navigating);
            // 
            // xtraTabPageTraining
            // 
            this.xtraTabPageTraining.Controls.Add(this.panelControlTraining);
            this.xtraTabPageTraining.Name = "xtraTabPageTraining";
            this.xtraTabPageTraining.Size = new System.Drawing.Size(1011, 684);
            this.xtraTabPageTraining.Text = "Training";
            // 
            // panelControlTraining
            // 
            this.panelControlTraining.Appearance.BackColor = System.Drawing.Color.White;
            this.panelControlTraining.Appearance.Options.UseBackColor = true;
            this.panelControlTraining.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlTraining.ContentImage = ((System.Drawing.Image)(resources.GetObject("panelControlTraining.ContentImage")));
            this.panelControlTraining.ContentImageAlignment = System.Drawing.ContentAlignment.BottomCenter;
            this.panelControlTraining.Controls.Add(this.flashTableICM);
            this.panelControlTraining.Controls.Add(this.simpleButtonNextHand);
            this.panelControlTraining.Controls.Add(this.panelControlAction);
            this.panelControlTraining.Controls.Add(this.labelControlBackToMenu);
            this.panelControlTraining.Controls.Add(this.panelControlResult);
            this.panelControlTraining.Controls.Add(this.webBrowserTraining);
            this.panelControlTraining.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlTraining.Location = new System.Drawing.Point(0, 0);
            this.panelControlTraining.Name = "panelControlTraining";
            this.panelControlTraining.Size = new System.Drawing.Size(1011, 684);
            this.panelControlTraining.TabIndex = 9;
            // 
            // flashTableICM
            // 
            this.flashTableICM.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flashTableICM.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.flashTableICM.Appearance.Options.UseBackColor = true;
            this.flashTableICM.Location = new System.Drawing.Point(0, 0);
            this.flashTableICM.Name = "flashTableICM";
            this.flashTableICM.Size = new System.Drawing.Size(763, 481);
            this.flashTableICM.TabIndex = 4;
            this.flashTableICM.HandLoaded += new EventHandler<EventArgs>(this.flashTableICM_HandLoaded);
            // 
            // simpleButtonNextHand
            // 
            this.simpleButtonNextHand.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonNextHand.Appearance.Options.UseFont = true;
            this.simpleButtonNextHand.ImageIndex = 7;
            this.simpleButtonNextHand.ImageList = this.imageListLarge;
            this.simpleButtonNextHand.Location = new System.Drawing.Point(586, 552);
            this.simpleButtonNextHand.Name = "simpleButtonNextHand";
            this.simpleButtonNextHand.Size = new System.Drawing.Size(150, 50);
            this.simpleButtonNextHand.TabIndex = 2;
            this.simpleButtonNextHand.Text = "Nächste Hand";
            this.simpleButtonNextHand.Click += new System.EventHandler(this.simpleButtonNextHand_Click);
            // 
            // panelControlAction
            // 
            this.panelControlAction.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControlAction.Appearance.Options.UseBackColor = true;
            this.panelControlAction.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlAction.Controls.Add(this.simpleButtonPush);
            this.panelControlAction.Controls.Add(this.simpleButtonFold);
            this.panelControlAction.Controls.Add(this.labelControlActualLectionAndHand);
            this.panelControlAction.Controls.Add(this.labelControlDecide);
            this.panelControlAction.Location = new System.Drawing.Point(3, 503);
            this.panelControlAction.Name = "panelControlAction";
            this.panelControlAction.Size = new System.Drawing.Size(532, 145);
            this.panelControlAction.TabIndex = 3;
            // 
            // simpleButtonPush
            // 
            this.simpleButtonPush.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonPush.Appearance.Options.UseFont = true;
            this.simpleButtonPush.Location = new System.Drawing.Point(269, 49);
            this.simpleButtonPush.Name = "simpleButtonPush";
            this.simpleButtonPush.Size = new System.Drawing.Size(150, 50);
            this.simpleButtonPush.TabIndex = 2;
            this.simpleButtonPush.Text = "Push";
            this.simpleButtonPush.Click += new System.EventHandler(this.simpleButtonPush_Click);
            // 
            // simpleButtonFold
            // 
            this.simpleButtonFold.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonFold.Appearance.Options.UseFont = true;
            this.simpleButtonFold.Location = new System.Drawing.Point(113, 49);
            this.simpleButtonFold.Name = "simpleButtonFold";
            this.simpleButtonFold.Size = new System.Drawing.Size(150, 50);
            this.simpleButtonFold.TabIndex = 2;
            this.simpleButtonFold.Text = "Fold";
            this.simpleButtonFold.Click += new System.EventHandler(this.simpleButtonFold_Click);
            // 
            // labelControlActualLectionAndHand
            // 
            this.labelControlActualLectionAndHand.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControlActualLectionAndHand.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlActualLectionAndHand.Location = new System.Drawing.Point(116, 105);
            this.labelControlActualLectionAndHand.Name = "labelControlActualLectionAndHand";
            this.labelControlActualLectionAndHand.Size = new System.Drawing.Size(87, 13);
            this.labelControlActualLectionAndHand.TabIndex = 2;
            this.labelControlActualLectionAndHand.Text = "Lektion 1 - Hand 1";
            this.labelControlActualLectionAndHand.Click += new System.EventHandler(this.labelControlBackToMenu_Click);
            // 
            // labelControlDecide
            // 
            this.labelControlDecide.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControlDecide.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlDecide.Location = new System.Drawing.Point(25, 13);
            this.labelControlDecide.Name = "labelControlDecide";
            this.labelControlDecide.Size = new System.Drawing.Size(281, 19);
            this.labelControlDecide.TabIndex = 1;
            this.labelControlDecide.Text = "Entscheide Dich für Fold oder Push";
            // 
            // labelControlBackToMenu
            // 
            this.labelControlBackToMenu.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControlBackToMenu.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlBackToMenu.Location = new System.Drawing.Point(559, 635);
            this.labelControlBackToMenu.Name = "labelControlBackToMenu";
            this.labelControlBackToMenu.Size = new System.Drawing.Size(83, 13);
            this.labelControlBackToMenu.TabIndex = 2;
            this.labelControlBackToMenu.Text = "Zurück zum Menu";
            this.labelControlBackToMenu.Click += new System.EventHandler(this.labelControlBackToMenu_Click);
            // 
            // panelControlResult
            // 
            this.panelControlResult.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControlResult.Appearance.Options.UseBackColor = true;
            this.panelControlResult.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlResult.Controls.Add(this.labelControlHandrangeOffsuited);
            this.panelControlResult.Controls.Add(this.labelControlHandrangeSuited);
            this.panelControlResult.Controls.Add(this.labelControlHandrangePairs);
            this.panelControlResult.Controls.Add(this.labelControlOtherCards);
            this.panelControlResult.Controls.Add(this.pictureBoxIncorrect);
            this.panelControlResult.Controls.Add(this.pictureBoxCorrect);
            this.panelControlResult.Controls.Add(this.labelControlDecision);
            this.panelControlResult.Location = new System.Drawing.Point(3, 503);
            this.panelControlResult.Name = "panelControlResult";
            this.panelControlResult.Size = new System.Drawing.Size(532, 145);
            this.panelControlResult.TabIndex = 3;
            // 
            // labelControlHandrangeOffsuited
            // 
            this.labelControlHandrangeOffsuited.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlHandrangeOffsuited.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControlHandrangeOffsuited.Location = new System.Drawing.Point(152, 117);
            this.labelControlHandrangeOffsuited.Name = "labelControlHandrangeOffsuited";
            this.labelControlHandrangeOffsuited.Size = new System.Drawing.Size(377, 13);
            this.labelControlHandrangeOffsuited.TabIndex = 2;
            this.labelControlHandrangeOffsuited.Text = "Offsuited:";
            // 
            // labelControlHandrangeSuited
            // 
            this.labelControlHandrangeSuited.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlHandrangeSuited.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControlHandrangeSuited.Location = new System.Drawing.Point(152, 98);
            this.labelControlHandrangeSuited.Name = "labelControlHandrangeSuited";
            this.labelControlHandrangeSuited.Size = new System.Drawing.Size(377, 13);
            this.labelControlHandrangeSuited.TabIndex = 2;
            this.labelControlHandrangeSuited.Text = "Suited:";
            // 
            // labelControlHandrangePairs
            // 
            this.labelControlHandrangePairs.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlHandrangePairs.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControlHandrangePairs.Location = new System.Drawing.Point(152, 79);
            this.labelControlHandrangePairs.Name = "labelControlHandrangePairs";
            this.labelControlHandrangePairs.Size = new System.Drawing.Size(377, 13);
            this.labelControlHandrangePairs.TabIndex = 2;
            this.labelControlHandrangePairs.Text = "Pairs:";
            // 
            // labelControlOtherCards
            // 
            this.labelControlOtherCards.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlOtherCards.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControlOtherCards.Location = new System.Drawing.Point(152, 38);
            this.labelControlOtherCards.Name = "labelControlOtherCards";
            this.labelControlOtherCards.Size = new System.Drawing.Size(377, 13);
            this.labelControlOtherCards.TabIndex = 2;
            this.labelControlOtherCards.Text = "In dieser Situation kannst Du mit folgenden Händen All-In gehen:";
            // 
            // pictureBoxIncorrect
            // 
            this.pictureBoxIncorrect.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxIncorrect.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxIncorrect.Image")));
            this.pictureBoxIncorrect.Location = new System.Drawing.Point(7, 13);
            this.pictureBoxIncorrect.Name = "pictureBoxIncorrect";
            this.pictureBoxIncorrect.Size = new System.Drawing.Size(128, 128);
            this.pictureBoxIncorrect.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxIncorrect.TabIndex = 0;
            this.pictureBoxIncorrect.TabStop = false;
            // 
            // pictureBoxCorrect
            // 
            this.pictureBoxCorrect.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxCorrect.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCorrect.Image")));
            this.pictureBoxCorrect.Location = new System.Drawing.Point(7, 13);
            this.pictureBoxCorrect.Name = "pictureBoxCorrect";
            this.pictureBoxCorrect.Size = new System.Drawing.Size(128, 128);
            this.pictureBoxCorrect.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxCorrect.TabIndex = 0;
            this.pictureBoxCorrect.TabStop = false;
            // 
            // labelControlDecision
            // 
            this.labelControlDecision.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControlDecision.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlDecision.Location = new System.Drawing.Point(152, 13);
            this.labelControlDecision.Name = "labelControlDecision";
            this.labelControlDecision.Size = new System.Drawing.Size(253, 19);
            this.labelControlDecision.TabIndex = 1;
            this.labelControlDecision.Text = "Deine Entscheidung war falsch.";
            // 
            // xtraTabPageLection
            // 
            this.xtraTabPageLection.Controls.Add(this.panelControlLection);
            this.xtraTabPageLection.Name = "xtraTabPageLection";
            this.xtraTabPageLection.Size = new System.Drawing.Size(1011, 684);
            this.xtraTabPageLection.Text = "Lection";
            // 
            // panelControlLection
            // 
            this.panelControlLection.Appearance.BackColor = System.Drawing.Color.White;
            this.panelControlLection.Appearance.Options.UseBackColor = true;
            this.panelControlLection.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlLection.ContentImage = ((System.Drawing.Image)(resources.GetObject("panelControlLection.ContentImage")));
            this.panelControlLection.Controls.Add(this.panelControlSummary);
            this.panelControlLection.Controls.Add(this.panelControlLections);
            this.panelControlLection.Controls.Add(this.simpleButtonStartLection);
            this.panelControlLection.Controls.Add(this.webBrowserLection);
            this.panelControlLection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlLection.Location = new System.Drawing.Point(0, 0);
            this.panelControlLection.Name = "panelControlLection";
            this.panelControlLection.Size = new System.Drawing.Size(1011, 684);
            this.panelControlLection.TabIndex = 0;
            // 
            // panelControlSummary
            // 
            this.panelControlSummary.Appearance.BackColor = System.Drawing.Color.White;
            this.panelControlSummary.Appearance.Options.UseBackColor = true;
            this.panelControlSummary.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlSummary.ContentImage = ((System.Drawing.Image)(resources.GetObject("panelControlSummary.ContentImage")));
            this.panelControlSummary.Controls.Add(this.pictureBox2);
            this.panelControlSummary.Controls.Add(this.pictureBox1);
            this.panelControlSummary.Controls.Add(this.labelControlHint);
            this.panelControlSummary.Controls.Add(this.labelControlSummary);
            this.panelControlSummary.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelControlSummary.Location = new System.Drawing.Point(766, 0);
            this.panelControlSummary.Name = "panelControlSummary";
            this.panelControlSummary.Size = new System.Drawing.Size(245, 684);
            this.panelControlSummary.TabIndex = 5;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(13, 294);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(43, 51);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(13, 121);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(51, 36);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // labelControlHint
            // 
            this.labelControlHint.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControlHint.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlHint.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControlHint.Location = new System.Drawing.Point(13, 357);
            this.labelControlHint.Name = "labelControlHint";
            this.labelControlHint.Size = new System.Drawing.Size(226, 114);
            this.labelControlHint.TabIndex = 0;
            this.labelControlHint.Text = "Starte auf gar keinen Fall die ersten SNGs, bevor du die Lektionen nicht alle bes" +
                "tanden hast, da sonst dein Startkapital sehr schnell weg sein wird.";
            // 
            // labelControlSummary
            // 
            this.labelControlSummary.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControlSummary.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlSummary.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControlSummary.Location = new System.Drawing.Point(13, 163);
            this.labelControlSummary.Name = "labelControlSummary";
            this.labelControlSummary.Size = new System.Drawing.Size(226, 57);
            this.labelControlSummary.TabIndex = 0;
            this.labelControlSummary.Text = "Du hast bis jetzt 0 von 10 Lektionen erfolgreich bestanden.";
            // 
            // panelControlLections
            // 
            this.panelControlLections.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlLections.ContentImage = ((System.Drawing.Image)(resources.GetObject("panelControlLections.ContentImage")));
            this.panelControlLections.Controls.Add(this.simpleButtonLection10);
            this.panelControlLections.Controls.Add(this.simpleButtonLection9);
            this.panelControlLections.Controls.Add(this.simpleButtonLection8);
            this.panelControlLections.Controls.Add(this.simpleButtonLection7);
            this.panelControlLections.Controls.Add(this.simpleButtonLection6);
            this.panelControlLections.Controls.Add(this.simpleButtonLection5);
            this.panelControlLections.Controls.Add(this.simpleButtonLection4);
            this.panelControlLections.Controls.Add(this.simpleButtonLection3);
            this.panelControlLections.Controls.Add(this.simpleButtonLection2);
            this.panelControlLections.Controls.Add(this.simpleButtonLection1);
            this.panelControlLections.Location = new System.Drawing.Point(3, 121);
            this.panelControlLections.Name = "panelControlLections";
            this.panelControlLections.Size = new System.Drawing.Size(183, 454);
            this.panelControlLections.TabIndex = 4;
            // 
            // simpleButtonLection10
            // 
            this.simpleButtonLection10.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonLection10.Appearance.Options.UseFont = true;
            this.simpleButtonLection10.ImageIndex = 5;
            this.simpleButtonLection10.ImageList = this.imageListLarge;
            this.simpleButtonLection10.Location = new System.Drawing.Point(3, 394);
            this.simpleButtonLection10.Name = "simpleButtonLection10";
            this.simpleButtonLection10.Size = new System.Drawing.Size(177, 40);
            this.simpleButtonLection10.TabIndex = 5;
            this.simpleButtonLection10.Tag = "9";
            this.simpleButtonLection10.Text = "Lektion 10";
            this.simpleButtonLection10.Click += new System.EventHandler(this.simpleButtonLection_Click);
            // 
            // simpleButtonLection9
            // 
            this.simpleButtonLection9.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonLection9.Appearance.Options.UseFont = true;
            this.simpleButtonLection9.ImageIndex = 5;
            this.simpleButtonLection9.ImageList = this.imageListLarge;
            this.simpleButtonLection9.Location = new System.Drawing.Point(3, 352);
            this.simpleButtonLection9.Name = "simpleButtonLection9";
            this.simpleButtonLection9.Size = new System.Drawing.Size(177, 40);
            this.simpleButtonLection9.TabIndex = 5;
            this.simpleButtonLection9.Tag = "8";
            this.simpleButtonLection9.Text = "Lektion 9";
            this.simpleButtonLection9.Click += new System.EventHandler(this.simpleButtonLection_Click);
            // 
            // simpleButtonLection8
            // 
            this.simpleButtonLection8.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonLection8.Appearance.Options.UseFont = true;
            this.simpleButtonLection8.ImageIndex = 5;
            this.simpleButtonLection8.ImageList = this.imageListLarge;
            this.simpleButtonLection8.Location = new System.Drawing.Point(3, 310);
            this.simpleButtonLection8.Name = "simpleButtonLection8";
            this.simpleButtonLection8.Size = new System.Drawing.Size(177, 40);
            this.simpleButtonLection8.TabIndex = 5;
            this.simpleButtonLection8.Tag = "7";
            this.simpleButtonLection8.Text = "Lektion 8";
            this.simpleButtonLection8.Click += new System.EventHandler(this.simpleButtonLection_Click);
            // 
            // simpleButtonLection7
            // 
            this.simpleButtonLection7.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonLection7.Appearance.Options.UseFont = true;
            this.simpleButtonLection7.ImageIndex = 5;
            this.simpleButtonLection7.ImageList = this.imageListLarge;
            this.simpleButtonLection7.Location = new System.Drawing.Point(3, 268);
            this.simpleButtonLection7.Name = "simpleButtonLection7";
            this.simpleButtonLection7.Size = new System.Drawing.Size(177, 40);
            this.simpleButtonLection7.TabIndex = 5;
            this.simpleButtonLection7.Tag = "6";
            this.simpleButtonLection7.Text = "Lektion 7";
            this.simpleButtonLection7.Click += new System.EventHandler(this.simpleButtonLection_Click);
            // 
            // simpleButtonLection6
            // 
            this.simpleButtonLection6.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonLection6.Appearance.Options.UseFont = true;
            this.simpleButtonLection6.ImageIndex = 5;
            this.simpleButtonLection6.ImageList = this.imageListLarge;
            this.simpleButtonLection6.Location = new System.Drawing.Point(3, 226);
            this.simpleButtonLection6.Name = "simpleButtonLection6";
            this.simpleButtonLection6.Size = new System.Drawing.Size(177, 40);
            this.simpleButtonLection6.TabIndex = 5;
            this.simpleButtonLection6.Tag = "5";
            this.simpleButtonLection6.Text = "Lektion 6";
            this.simpleButtonLection6.Click += new System.EventHandler(this.simpleButtonLection_Click);
            // 
            // simpleButtonLection5
            // 
            this.simpleButtonLection5.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonLection5.Appearance.Options.UseFont = true;
            this.simpleButtonLection5.ImageIndex = 5;
            this.simpleButtonLection5.ImageList = this.imageListLarge;
            this.simpleButtonLection5.Location = new System.Drawing.Point(3, 184);
            this.simpleButtonLection5.Name = "simpleButtonLection5";
            this.simpleButtonLection5.Size = new System.Drawing.Size(177, 40);
            this.simpleButtonLection5.TabIndex = 5;
            this.simpleButtonLection5.Tag = "4";
            this.simpleButtonLection5.Text = "Lektion 5";
            this.simpleButtonLection5.Click += new System.EventHandler(this.simpleButtonLection_Click);
            // 
            // simpleButtonLection4
            // 
            this.simpleButtonLection4.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonLection4.Appearance.Options.UseFont = true;
            this.simpleButtonLection4.ImageIndex = 5;
            this.simpleButtonLection4.ImageList = this.imageListLarge;
            this.simpleButtonLection4.Location = new System.Drawing.Point(3, 142);
            this.simpleButtonLection4.Name = "simpleButtonLection4";
            this.simpleButtonLection4.Size = new System.Drawing.Size(177, 40);
            this.simpleButtonLection4.TabIndex = 5;
            this.simpleButtonLection4.Tag = "3";
            this.simpleButtonLection4.Text = "Lektion 4";
            this.simpleButtonLection4.Click += new System.EventHandler(this.simpleButtonLection_Click);
            // 
            // simpleButtonLection3
            // 
            this.simpleButtonLection3.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonLection3.Appearance.Options.UseFont = true;
            this.simpleButtonLection3.ImageIndex = 5;
            this.simpleButtonLection3.ImageList = this.imageListLarge;
            this.simpleButtonLection3.Location = new System.Drawing.Point(3, 100);
            this.simpleButtonLection3.Name = "simpleButtonLection3";
            this.simpleButtonLection3.Size = new System.Drawing.Size(177, 40);
            this.simpleButtonLection3.TabIndex = 5;
            this.simpleButtonLection3.Tag = "2";
            this.simpleButtonLection3.Text = "Lektion 3";
            this.simpleButtonLection3.Click += new System.EventHandler(this.simpleButtonLection_Click);
            // 
            // simpleButtonLection2
            // 
            this.simpleButtonLection2.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonLection2.Appearance.Options.UseFont = true;
            this.simpleButtonLection2.ImageIndex = 5;
            this.simpleButtonLection2.ImageList = this.imageListLarge;
            this.simpleButtonLection2.Location = new System.Drawing.Point(3, 58);
            this.simpleButtonLection2.Name = "simpleButtonLection2";
            this.simpleButtonLection2.Size = new System.Drawing.Size(177, 40);
            this.simpleButtonLection2.TabIndex = 5;
            this.simpleButtonLection2.Tag = "1";
            this.simpleButtonLection2.Text = "Lektion 2";
            this.simpleButtonLection2.Click += new System.EventHandler(this.simpleButtonLection_Click);
            // 
            // simpleButtonLection1
            // 
            this.simpleButtonLection1.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonLection1.Appearance.Options.UseFont = true;
            this.simpleButtonLection1.ImageIndex = 5;
            this.simpleButtonLection1.ImageList = this.imageListLarge;
            this.simpleButtonLection1.Location = new System.Drawing.Point(3, 16);
            this.simpleButtonLection1.Name = "simpleButtonLection1";
            this.simpleButtonLection1.Size = new System.Drawing.Size(177, 40);
            this.simpleButtonLection1.TabIndex = 5;
            this.simpleButtonLection1.Tag = "0";
            this.simpleButtonLection1.Text = "Lektion 1";
            this.simpleButtonLection1.Click += new System.EventHandler(this.simpleButtonLection_Click);
            // 
            // simpleButtonStartLection
            // 
            this.simpleButtonStartLection.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonStartLection.Appearance.Options.UseFont = true;
            this.simpleButtonStartLection.ImageIndex = 7;
            this.simpleButtonStartLection.ImageList = this.imageListLarge;
            this.simpleButtonStartLection.Location = new System.Drawing.Point(325, 507);
            this.simpleButtonStartLection.Name = "simpleButtonStartLection";
            this.simpleButtonStartLection.Size = new System.Drawing.Size(300, 50);
            this.simpleButtonStartLection.TabIndex = 2;
            this.simpleButtonStartLection.Text = "Lektion starten";
            this.simpleButtonStartLection.Click += new System.EventHandler(this.simpleButtonStartLection_Click);
            // 
            // webBrowserLection
            // 
            this.webBrowserLection.AllowWebBrowserDrop = false;
            this.webBrowserLection.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserLection.Location = new System.Drawing.Point(195, 121);
            this.webBrowserLection.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserLection.Name = "webBrowserLection";
            this.webBrowserLection.ScriptErrorsSuppressed = true;
            this.webBrowserLection.ScrollBarsEnabled = false;
            this.webBrowserLection.Size = new System.Drawing.Size(562, 454);
            this.webBrowserLection.TabIndex = 1;
            this.webBrowserLection.WebBrowserShortcutsEnabled = false;
            // 
            // xtraTabPageStart
            // 
            this.xtraTabPageStart.Controls.Add(this.panelControlStart);
            this.xtraTabPageStart.Name = "xtraTabPageStart";
            this.xtraTabPageStart.Size = new System.Drawing.Size(1011, 684);
            this.xtraTabPageStart.Text = "Start";
            // 
            // panelControlStart
            // 
            this.panelControlStart.Appearance.BackColor = System.Drawing.Color.White;
            this.panelControlStart.Appearance.Options.UseBackColor = true;
            this.panelControlStart.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlStart.ContentImage = ((System.Drawing.Image)(resources.GetObject("panelControlStart.ContentImage")));
            this.panelControlStart.Controls.Add(this.simpleButtonStartTraining);
            this.panelControlStart.Controls.Add(this.webBrowserStart);
            this.panelControlStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlStart.Location = new System.Drawing.Point(0, 0);
            this.panelControlStart.Margin = new System.Windows.Forms.Padding(0);
            this.panelControlStart.Name = "panelControlStart";
            this.panelControlStart.Size = new System.Drawing.Size(1011, 684);
            this.panelControlStart.TabIndex = 8;
            // 
            // simpleButtonStartTraining
            // 
            this.simpleButtonStartTraining.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButtonStartTraining.Appearance.Options.UseFont = true;
            this.simpleButtonStartTraining.ImageIndex = 7;
            this.simpleButtonStartTraining.ImageList = this.imageListLarge;
            this.simpleButtonStartTraining.Location = new System.Drawing.Point(325, 507);
            this.simpleButtonStartTraining.Name = "simpleButtonStartTraining";
            this.simpleButtonStartTraining.Size = new System.Drawing.Size(300, 50);
            this.simpleButtonStartTraining.TabIndex = 1;
            this.simpleButtonStartTraining.Text = "Weiter zum Training";
            this.simpleButtonStartTraining.Click += new System.EventHandler(this.simpleButtonStartTraining_Click);
            // 
            // webBrowserStart
            // 
            this.webBrowserStart.AllowWebBrowserDrop = false;
            this.webBrowserStart.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserStart.Location = new System.Drawing.Point(195, 121);
            this.webBrowserStart.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserStart.Name = "webBrowserStart";
            this.webBrowserStart.ScriptErrorsSuppressed = true;
            this.webBrowserStart.ScrollBarsEnabled = false;
            this.webBrowserStart.Size = new System.Drawing.Size(562, 454);
            this.webBrowserStart.TabIndex = 0;
            this.webBrowserStart.WebBrowserShortcutsEnabled = false;
            // 
            // xtraTabControlPS
            // 
            this.xtraTabControlPS.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("xtraTabControlPS.BackgroundImage")));
            this.xtraTabControlPS.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.xtraTabControlPS.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.xtraTabControlPS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControlPS.Location = new System.Drawing.Point(0, 24);
            this.xtraTabControlPS.Margin = new System.Windows.Forms.Padding(0);
            this.xtraTabControlPS.Name = "xtraTabControlPS";
            this.xtraTabControlPS.SelectedTabPage = this.xtraTabPageStart;
            this.xtraTabControlPS.ShowHeaderFocus = DevExpress.Utils.DefaultBoolean.True;
            this.xtraTabControlPS.Size = new System.Drawing.Size(1016, 710);
            this.xtraTabControlPS.TabIndex = 8;
            this.xtraTabControlPS.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageStart,
            this.xtraTabPageLection,
            this.xtraTabPageTraining,
            this.xtraTabPageLectionResult});
            // 
            // webBrowserTraining
            // 
            this.webBrowserTraining.Dock = System.Windows.Forms.DockStyle.Right;
            this.webBrowserTraining.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserTraining.Location = new System.Drawing.Point(767, 0);
            this.webBrowserTraining.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserTraining.Name = "webBrowserTraining";
            this.webBrowserTraining.ScriptErrorsSuppressed = true;
            this.webBrowserTraining.ScrollBarsEnabled = false;
            this.webBrowserTraining.Size = new System.Drawing.Size(244, 684);
            this.webBrowserTraining.TabIndex = 2;
            this.webBrowserTraining.WebBrowserShortcutsEnabled = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.xtraTabControlPS);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1032, 772);
            this.MinimumSize = new System.Drawing.Size(1024, 763);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TrainerSite.example - ICM Trainer Light";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.HelpRequested += new HelpEventHandler(this.MainForm_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.barManagerPS)).EndInit();
            this.xtraTabPageLectionResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlLectionResult)).EndInit();
            this.panelControlLectionResult.ResumeLayout(false);
            this.xtraTabPageTraining.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTraining)).EndInit();
            this.panelControlTraining.ResumeLayout(false);
            this.panelControlTraining.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlAction)).EndInit();
            this.panelControlAction.ResumeLayout(false);
            this.panelControlAction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlResult)).EndInit();
            this.panelControlResult.ResumeLayout(false);
            this.panelControlResult.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIncorrect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCorrect)).EndInit();
            this.xtraTabPageLection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlLection)).EndInit();
            this.panelControlLection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlSummary)).EndInit();
            this.panelControlSummary.ResumeLayout(false);
            this.panelControlSummary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlLections)).EndInit();
            this.panelControlLections.ResumeLayout(false);
            this.xtraTabPageStart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlStart)).EndInit();
            this.panelControlStart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlPS)).EndInit();
            this.xtraTabControlPS.ResumeLayout(false);
            this.ResumeLayout(false);

        }

       #endregion


        #region public functions

        /// <summary>
        /// FlashPlayerNotInstalled Property
        /// </summary>
        public bool FlashPlayerNotInstalled
        {
            get
            {
                return flashPlayerNotInstalled;
            }
            set
            {
                flashPlayerNotInstalled = value;
            }
        }

        /// <summary>
        /// MainForm Constructor
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            FlashPlayerNotInstalled = !flashTableICM.IsFlashInitialised;

            // Init runs on Load, when the window handle exists, which the Invoke in the Flash
            // Initialised handler needs.
            this.Load += delegate(object sender, EventArgs e)
            {
                // The start buttons and the lesson list stay disabled until Flash raises
                // Initialised.
                this.simpleButtonStartTraining.Enabled = false;
                this.simpleButtonStartLection.Enabled = false;
                this.panelControlLections.Enabled = false;
                Init();
            };

        }

        /// <summary>
        /// CreateLanguageMenu
        /// </summary>
        public void CreateLanguageMenu()
        {
            // Rebuilt on every popup so the check mark follows CurrentLocale; the old items leave the manager.
            foreach (BarItemLink link in barSubItemLanguage.ItemLinks)
                barManagerPS.Items.Remove(link.Item);
            barSubItemLanguage.ItemLinks.Clear();

            for (int i = 0; i < ApplicationObject.CurrentApplication.LocaleManager.RegisteredLocales.Count; i++)
            {
                BarCheckItem barCheckItem = new BarCheckItem(this.barManagerPS, ApplicationObject.CurrentApplication.LocaleManager.CurrentLocale == ApplicationObject.CurrentApplication.LocaleManager.RegisteredLocales[i]);
                barCheckItem.Caption = ApplicationObject.CurrentApplication.LocaleManager.GetLanguageString(ApplicationObject.CurrentApplication.LocaleManager.RegisteredLocales[i]);
                // The locale code is read back by barItemLanguage_ItemClick.
                barCheckItem.Tag = ApplicationObject.CurrentApplication.LocaleManager.RegisteredLocales[i];
                barCheckItem.ItemClick += new ItemClickEventHandler(barItemLanguage_ItemClick);
                barSubItemLanguage.ItemLinks.Add(barCheckItem);
            }


        }


        /// <summary>
        /// CloseApplication
        /// </summary>
        public void CloseApplication()
        {
            Close();
        }

        /// <summary>
        /// Init
        /// </summary>
        public void Init()
        {
            DoubleBuffered = true;

            // Settings set the locale and progress first. SetLanguageStrings then loads that
            // locale's templates and calls ShowStart, which depends on lastLection.
            LoadSettings();
            SetLanguageStrings();

            // Pages are switched only from code, so the tab headers are hidden.
            this.xtraTabControlPS.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            InitNumberOfHands();
            InitFlashTable();
            
        }

        /// <summary>
        /// LoadSettings
        /// </summary>
        public void LoadSettings()
        {
            try
            {
                // A settings store that can't be reloaded is replaced with defaults.
                userSettings.Reload();
            }
            catch (Exception)
            {
                userSettings.Reset();
            }
            try
            {
                // Load Desktop
                Point location = new Point(userSettings.LocationX, userSettings.LocationY);
                Size size = new Size(userSettings.FormWidth, userSettings.FormHeight);

                // Position and size are restored only when Drawing.IsVisiblePoint accepts the
                // saved corner. Otherwise the designer's CenterScreen start stays.
                if (Drawing.IsVisiblePoint(location))
                {
                    StartPosition = FormStartPosition.Manual;
                    Location = location;
                    Size = size;
                }

                // Language
                string language = userSettings.Language;
                // First run: use the UI culture's two-letter code if a locale is registered for
                // it, else "en".
                if (string.IsNullOrEmpty(language))
                {
                    CultureInfo culture = CultureInfo.CurrentUICulture;
                    if (ApplicationObject.CurrentApplication.LocaleManager.RegisteredLocales.Contains(culture.TwoLetterISOLanguageName.ToLower()))
                    {
                        userSettings.Language = culture.TwoLetterISOLanguageName.ToLower();
                    }
                    else
                    {
                        userSettings.Language = "en";
                    }
                }
                ApplicationObject.CurrentApplication.LocaleManager.CurrentLocale = userSettings.Language;
                // -1 here keeps the start page for a learner who never selected a lesson.
                lastLection = userSettings.LastLection;
                lectionStatus = userSettings.LectionStatus;
                correctHandsOfLection = userSettings.CorrectHandsOfLection;

                // Missing or empty progress is filled with ten entries: status 5 (locked) and an
                // empty score list per lesson. RefreshLectionOverview reads indices 0 to 9.
                if (lectionStatus == null || lectionStatus.Count == 0)
                {
                    if (lectionStatus == null)
                    {
                        lectionStatus = new List<int>();
                    }
                    for (int i = 0; i < 10; i++)
                    {
                        lectionStatus.Add(5);
                    }
                }

                if (correctHandsOfLection == null || correctHandsOfLection.Count == 0)
                {
                    if (correctHandsOfLection == null)
                    {
                        correctHandsOfLection = new List<List<int>>();
                    }
                    for (int i = 0; i < 10; i++)
                    {
                        correctHandsOfLection.Add(new List<int>());
                    }
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// OpenLink
        /// </summary>
        public void OpenLink(string url)
        {
            Process.Start("iexplore.exe", url);
        }

        /// <summary>
        /// SaveSettings
        /// </summary>
        public void SaveSettings()
        {
            try
            {
                // Desktop
                if (Drawing.IsVisiblePoint(base.Location))
                {
                    userSettings.FormHeight = base.Size.Height;
                    userSettings.FormWidth = base.Size.Width;
                    userSettings.LocationX = base.Location.X;
                    userSettings.LocationY = base.Location.Y;
                }

                // Language
                userSettings.Language = ApplicationObject.CurrentApplication.LocaleManager.CurrentLocale;

                userSettings.LastLection = lastLection;
                userSettings.LectionStatus = lectionStatus;
                userSettings.CorrectHandsOfLection = correctHandsOfLection;
                
                // write settings
                userSettings.Save();
            }
            catch (Exception)
            {

            }
        }

        public void SetLanguageStrings()
        {
            if (ApplicationObject.CurrentApplication != null)
            {
                string section = "base";

                barSubItemFile.Caption = ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection(section, "file");
                barButtonItemClose.Caption = ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection(section, "close");
        

                barSubItemExtras.Caption = ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection(section, "extras");
                barSubItemLanguage.Caption = ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection(section, "language");


                barSubItemHelp.Caption = ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection(section, "help");
                barButtonItemAbout.Caption = ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection(section, "about");
            }
            ApplicationObject.CurrentApplication.LocaleManager.SetLanguageStringsForControls(this, 0);
            GetHTMLTemplates();
            ShowStart();
        }

        /// <summary>
        /// ShowAbout
        /// </summary>
        public void ShowAbout()
        {
            string title = ApplicationObject.GetLocaleFromSection("base", "title");
            string version = string.Format(ApplicationObject.GetLocaleFromSection("base", "version"), ApplicationObject.GetApplicationVersion(Assembly.GetExecutingAssembly()));
            AboutBox aboutbox = new AboutBox(Icon, title, version, SOLVETRA.IO.Path.CombineWithApplicationStartupPath("images", "splashscreen.png"));

            aboutbox.ShowDialog();
            aboutbox.Dispose();
        }


        /// <summary>
        /// ShowHelp
        /// </summary>
        public void ShowHelp()
        {
            // {0} in helpURL takes the lowercase locale.
            ApplicationObject.CurrentApplication.SetHelpNamespace(string.Format(helpURL, ApplicationObject.CurrentApplication.LocaleManager.CurrentLocale.ToLower()));
            ApplicationObject.CurrentApplication.ShowHelp(this);
        }

        /// <summary>
        /// Converts Poker-Notation to HTML Image String
        /// </summary>
        public string CardsToHTMLImage(string cards)
        {
            // Null or empty input gives an empty string.
            if (string.IsNullOrEmpty(cards))
            {
                return "";
            }
            else
            {
                List<string> cardList = SOLVETRA.String.SplitToList(cards, ",");

                string clubImage = "<img src=\"" + SOLVETRA.IO.Path.Combine(imagePath, "club.gif") + "\" border=0>";
                string diamondImage = "<img src=\"" + SOLVETRA.IO.Path.Combine(imagePath, "diamond.gif") + "\" border=0>";
                string heartImage = "<img src=\"" + SOLVETRA.IO.Path.Combine(imagePath, "heart.gif") + "\" border=0>";
                string spadeImage = "<img src=\"" + SOLVETRA.IO.Path.Combine(imagePath, "spade.gif") + "\" border=0>";
                string card1 = "";
                string card2 = "";

                // Only four-character tokens without "+" are treated as two cards, each a rank
                // then a lowercase suit. Range tokens like "A2s+" pass through unchanged. "AhKs"
                // becomes "A", heart image, "K", spade image.
                for (int i = 0; i < cardList.Count; i++)
                {
                    cardList[i] = cardList[i].Trim();
                    if (cardList[i].Length == 4 && !cardList[i].Contains("+"))
                    {
                        card1 = cardList[i][0] + cardList[i][1].ToString();
                        card2 = cardList[i][2] + cardList[i][3].ToString();

                        // Only the first matching suit letter is replaced in each card.
                        if (card1.Contains("c"))
                        {
                            card1 = card1.Replace("c", clubImage);
                        }
                        else if (card1.Contains("d"))
                        {
                            card1 = card1.Replace("d", diamondImage);
                        }
                        else if (card1.Contains("h"))
                        {
                            card1 = card1.Replace("h", heartImage);
                        }
                        else if (card1.Contains("s"))
                        {
                            card1 = card1.Replace("s", spadeImage);
                        }

                        if (card2.Contains("c"))
                        {
                            card2 = card2.Replace("c", clubImage);
                        }
                        else if (card2.Contains("d"))
                        {
                            card2 = card2.Replace("d", diamondImage);
                        }
                        else if (card2.Contains("h"))
                        {
                            card2 = card2.Replace("h", heartImage);
                        }
                        else if (card2.Contains("s"))
                        {
                            card2 = card2.Replace("s", spadeImage);
                        }
                        cardList[i] = card1 + card2;
                    }

                }

                return SOLVETRA.String.Concatenate(" ", cardList);
            }

        }

        /// <summary>
        /// Perform Hero-Action
        /// </summary>
        public void DoAction(Poker.ICMSituation.Action action)
        {
            ShowResult(action);
        }

        /// <summary>
        /// Get Position-String for Index
        /// </summary>
        public string GetPositionStringForIndex(int index, int players)
        {

            // Index runs from the first seat to act up to BB, and the last two are always SB and
            // BB. With 6 players index 2 is "CO". Player counts outside 2 to 9 give "Unknown".
            if (index > players - 1)
            {
                return "Unknown";
            }

            string[] positions;

            if (players == 2)
            {
                positions = new string[] { "SB", "BB" };
            }
            else if (players == 3)
            {
                positions = new string[] { "BU", "SB", "BB" };
            }
            else if (players == 4)
            {
                positions = new string[] { "CO", "BU", "SB", "BB" };
            }
            else if (players == 5)
            {
                positions = new string[] { "MP3", "CO", "BU", "SB", "BB" };
            }
            else if (players == 6)
            {
                positions = new string[] { "MP2", "MP3", "CO", "BU", "SB", "BB" };
            }
            else if (players == 7)
            {
                positions = new string[] { "MP1", "MP2", "MP3", "CO", "BU", "SB", "BB" };
            }
            else if (players == 8)
            {
                positions = new string[] { "UTG+2", "MP1", "MP2", "MP3", "CO", "BU", "SB", "BB" };
            }
            else if (players == 9)
            {
                positions = new string[] { "UTG+1", "UTG+2", "MP1", "MP2", "MP3", "CO", "BU", "SB", "BB" };
            }
            else
            {
                return "Unknown";
            }
            return positions[index];
        }

        /// <summary>
        /// Converts a ICMSituation to Information
        /// </summary>
        public Information GetGameInformationFromICMSituation(ICMSituation icmSituation)
        {
            Information information = new Information();

            try
            {

                int players = icmSituation.PlayerStacks.Count;
                int blindIndex = 0;
                GamePlayerInfo gamePlayerInfo;

                Information.GameFlowItemSetupAction setupAction = new Information.GameFlowItemSetupAction(information);
                
                // Game-Setup
                information.Setup.Ante = (Decimal)icmSituation.Ante;
                information.Setup.BigBlind = (Decimal)icmSituation.BigBlind;
                information.Setup.SmallBlind = (Decimal)icmSituation.SmallBlind;
                information.Setup.BigBet = (Decimal)icmSituation.BigBlind;
                information.Setup.SmallBet = (Decimal)icmSituation.SmallBlind;
                information.Setup.GameType = Information.GameTypes.I2;

                // Game-Flow
                setupAction.Ante = (Decimal)icmSituation.Ante;
                setupAction.BigBlind = (Decimal)icmSituation.BigBlind;
                setupAction.SmallBlind = (Decimal)icmSituation.SmallBlind;
                setupAction.BigBet = (Decimal)icmSituation.BigBlind;
                setupAction.SmallBet = (Decimal)icmSituation.SmallBlind;
                setupAction.GameType = Information.GameTypes.I2;

                // calculate button
                if (players == 2)
                {
                    information.Setup.Button = 1;
                    setupAction.Button = 0;
                }
                else
                {
                    information.Setup.Button = players - 2;
                    setupAction.Button = players - 1;
                }

                // Small Blind
                blindIndex = icmSituation.PlayerStacks.Count - 2;
                // Stack 1400 with a bet of 100 shows as 1500 before the post.
                gamePlayerInfo = new GamePlayerInfo(GetPositionStringForIndex(blindIndex, players), blindIndex + 1, (Decimal)(float)icmSituation.PlayerStacks[blindIndex] + (Decimal)(float)icmSituation.PlayerBets[blindIndex]);
                string smallBlindName = gamePlayerInfo.PlayerName;
                // A hero in a blind is keyed "Hero" in the dictionary, while PlayerName keeps the
                // position name.
                if (blindIndex == icmSituation.HeroIndex)
                {
                    smallBlindName = "Hero";
                }
                gamePlayerInfo.PlayerPosition = GetPlayerPosition(gamePlayerInfo.PlayerName);
                information.Setup.PlayerDictionary.Add(smallBlindName, gamePlayerInfo);

                // Small Blind Action
                information.GameFlow.Add(new Information.GameFlowItemPlayerAction(Information.GamePhases.Preflop, smallBlindName, PlayerAction.PostSmallBlind, information.Setup.SmallBlind));

                // Big Blind
                blindIndex = icmSituation.PlayerStacks.Count - 1;
                gamePlayerInfo = new GamePlayerInfo(GetPositionStringForIndex(blindIndex, players), blindIndex + 1, (Decimal)(float)icmSituation.PlayerStacks[blindIndex] + (Decimal)(float)icmSituation.PlayerBets[blindIndex]);
                string bigBlindName = gamePlayerInfo.PlayerName;
                if (blindIndex == icmSituation.HeroIndex)
                {
                    bigBlindName = "Hero";
                }
                gamePlayerInfo.PlayerPosition = GetPlayerPosition(gamePlayerInfo.PlayerName);
                information.Setup.PlayerDictionary.Add(bigBlindName, gamePlayerInfo);

                // Big Blind Action
                information.GameFlow.Add(new Information.GameFlowItemPlayerAction(Information.GamePhases.Preflop, bigBlindName, PlayerAction.PostBigBlind, information.Setup.BigBlind));

                bool heroFound = false;


                for (int i = 0; i < icmSituation.PlayerStacks.Count; i++)
                {
                    gamePlayerInfo = information.Setup.GetPlayer(GetPositionStringForIndex(i, players));
                    if (gamePlayerInfo == null)
                    {
                        gamePlayerInfo = new GamePlayerInfo(GetPositionStringForIndex(i, players), i + 1, (Decimal)(float)icmSituation.PlayerStacks[i] + (Decimal)(float)icmSituation.PlayerBets[i]);

                        information.Setup.PlayerDictionary.Add(gamePlayerInfo.PlayerName,gamePlayerInfo);
                        gamePlayerInfo.PlayerPosition = GetPlayerPosition(gamePlayerInfo.PlayerName);
                    }

                    if (i == icmSituation.HeroIndex)
                    {
                        gamePlayerInfo.IsMainPlayer = true;
                        // HeroCards is read as two two-character cards, e.g. "AhKd". A shorter
                        // string throws and ends in the log below.
                        gamePlayerInfo.FirstHoleCard = icmSituation.HeroCards.Substring(0, 2);
                        gamePlayerInfo.SecondHoleCard = icmSituation.HeroCards.Substring(2, 2);
                        heroFound = true;
                        gamePlayerInfo.PlayerName = "Hero";
                    }

                    // Actions are recorded only for seats before Hero. Hero and later seats get
                    // none, so the replay stops at Hero's decision.
                    if (!heroFound)
                    {
                        Decimal playerBet = new Decimal(0);
                        // Set Actions
                        if (icmSituation.PlayerBets[i] == icmSituation.BigBlind)
                        {
                            playerBet = (Decimal)(float)icmSituation.PlayerBets[i];
                            if (gamePlayerInfo.PlayerPosition == GamePositions.SmallBlind)
                            {
                                playerBet -= information.Setup.SmallBlind;
                            }
                            else if (gamePlayerInfo.PlayerPosition == GamePositions.BigBlind)
                            {
                                playerBet -= information.Setup.BigBlind;
                            }

                            // call
                            information.GameFlow.Add(new Information.GameFlowItemPlayerAction(Information.GamePhases.Preflop, gamePlayerInfo.PlayerName, PlayerAction.Call, playerBet));
                        }
                        else if (icmSituation.PlayerBets[i] > icmSituation.BigBlind)
                        {
                            playerBet = (Decimal)(float)icmSituation.PlayerBets[i];
                            if (gamePlayerInfo.PlayerPosition == GamePositions.SmallBlind)
                            {
                                playerBet -= information.Setup.SmallBlind;
                            }
                            else if (gamePlayerInfo.PlayerPosition == GamePositions.BigBlind)
                            {
                                playerBet -= information.Setup.BigBlind;
                            }

                            // raise
                            information.GameFlow.Add(new Information.GameFlowItemPlayerAction(Information.GamePhases.Preflop, gamePlayerInfo.PlayerName, PlayerAction.Raise, playerBet));
                        }
                        else
                        {
                            // fold
                            information.GameFlow.Add(new Information.GameFlowItemPlayerAction(Information.GamePhases.Preflop, gamePlayerInfo.PlayerName, PlayerAction.Fold, 0));
                        }
                    }
                }
                // the setup and the setupaction must perform the same
                Dictionary<string, GamePlayerInfo>.Enumerator enumerator = information.Setup.PlayerDictionary.GetEnumerator();
                setupAction.PlayerDictionary.Clear();
                while (enumerator.MoveNext())
                {
                    setupAction.PlayerDictionary.Add(enumerator.Current.Value.PlayerName, enumerator.Current.Value);
                }
            }
            catch (Exception exception)
            {
                // On failure the partly built Information is still returned.
                Log.Write(exception);
            }
            return information;
        }

        /// <summary>
        /// Get GamePosition
        /// </summary>
        public GamePositions GetPlayerPosition(string position)
        {
            GamePositions gamePositions = GamePositions.Unidentified;

            if (position == "BB")
            {
                gamePositions = GamePositions.BigBlind;
            }
            else if (position == "BU")
            {
                gamePositions = GamePositions.Button;
            }
            else if (position == "CO")
            {
                gamePositions = GamePositions.Cutoff;
            }
            else if (position == "MP1")
            {
                gamePositions = GamePositions.Middleposition1;
            }
            else if (position == "MP2")
            {
                gamePositions = GamePositions.Middleposition2;
            }
            else if (position == "MP3")
            {
                gamePositions = GamePositions.Middleposition3;
            }
            else if (position == "SB")
            {
                gamePositions = GamePositions.SmallBlind;
            }
            else if (position == "UTG")
            {
                gamePositions = GamePositions.UTG;
            }
            else if (position == "UTG+1")
            {
                gamePositions = GamePositions.UTG1;
            }
            else if (position == "UTG+2")
            {
                gamePositions = GamePositions.UTG2;
            }

            return gamePositions;
        }

       /// <summary>
        /// GetHTMLTemplates
        /// </summary>
        public void GetHTMLTemplates()
        {
            try
            {
                imagePath = SOLVETRA.IO.Path.CombineWithApplicationStartupPath("templates", "images");
                templateHTML = SOLVETRA.IO.File.ReadFileAsString(SOLVETRA.IO.Path.CombineWithApplicationStartupPath("templates", "content.html"));
                // %LISTIMAGE% is resolved once in the shared template. %BACKGROUNDIMAGE% and
                // %CONTENT% stay for each page to fill.
                templateHTML = templateHTML.Replace("%LISTIMAGE%", SOLVETRA.IO.Path.Combine(imagePath, "arrow.gif"));

                string backgroundImagePath = SOLVETRA.IO.Path.Combine(imagePath, "start_back.jpg");
                string s = templateHTML.Replace("%BACKGROUNDIMAGE%", backgroundImagePath);

                string htmlPage = SOLVETRA.IO.File.ReadFileAsString(SOLVETRA.IO.Path.CombineWithApplicationStartupPath("templates", SOLVETRA.ApplicationObject.CurrentApplication.LocaleManager.CurrentLocale.ToLower(), "start.html"));

                htmlPage = s.Replace("%CONTENT%", htmlPage);
                webBrowserStart.DocumentText = htmlPage;
                Application.DoEvents();

                LoadHTMLLection(1);
            }
            catch (Exception exception)
            {
                SOLVETRA.Debug.Log.Write(exception);
            }
        }

        /// <summary>
        /// GetRandomNumber from-to
        /// </summary>
        public int GetRandomNumber(int from, int to)
        {
            if (from == to)
            {
                return from;
            }
            // Random.Next excludes its upper bound, hence +1, so both ends are included. from
            // greater than to throws ArgumentOutOfRangeException.
            return randomGenerator.Next(from, to + 1);

        }

        /// <summary>
        /// InitFlashTable
        /// </summary>
        public void InitFlashTable()
        {
            try
            {
                if (flashTableICM.IsFlashInitialised == true)
                {
                    string path = SOLVETRA.IO.Path.CombineWithApplicationStartupPath("lections", "handreplayerscaler.swf");

                    // transparent background on planning
                    flashTableICM.MakeBackgroundTransparent();
                    // Subscribed before Init so the event can't be missed. Invoke moves the UI
                    // work to the form's thread.
                    flashTableICM.Initialised += delegate(object sender, EventArgs e)
                    {
                        Invoke(new Action(() => 
                        {
                            HidePlayerControls();
                            this.simpleButtonStartTraining.Enabled = true;
                            this.simpleButtonStartLection.Enabled = true;
                            this.panelControlLections.Enabled = true;
                        }));
                        ApplicationObject.CurrentApplication.Splashscreen.InitializeShutdown(2);
                    };
                    Log.Write("Flash init state: " + flashTableICM.IsFlashInitialised);
                    bool result = flashTableICM.Init(path, "back.jpg", "0.85");
                    Application.DoEvents();
                    Log.Write("init success: " + result);

                    if (result == true)
                    {
                        Application.DoEvents();
                    }
                    else
                    {
                        // After a failed Init, the install prompt appears only when Flash reports
                        // itself uninitialised.
                        if (flashTableICM.IsFlashInitialised == false)
                        {
                            FlashPlayerNotInstalled = true;
                            DialogResult dialogResult = MessageBox.Show(ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "noflash"), ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "information"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand);
                            ApplicationObject.CurrentApplication.Splashscreen.InitializeShutdown(0);
                            Application.DoEvents();
                            if (dialogResult == DialogResult.Yes)
                            {
                                OpenLink(flashURL);
                            }
                        }
                    }
                }
                else
                {
                    FlashPlayerNotInstalled = true;
                    DialogResult dialogResult = MessageBox.Show(ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "noflash"), ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "information"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand);
                    ApplicationObject.CurrentApplication.Splashscreen.InitializeShutdown(0);
                    Application.DoEvents();
                    if (dialogResult == DialogResult.Yes)
                    {
                        OpenLink(flashURL);
                    }
                }
            }
            catch (Exception exception)
            {
                SOLVETRA.Debug.Log.Write("Exception in InitFlashTable ");
                SOLVETRA.Debug.Log.Write(exception);
            }

        }

        /// <summary>
        /// InitNumberOfHands for every Lection
        /// </summary>
        public void InitNumberOfHands()
        {
            // Per lesson the three lists hold files available, hands dealt and correct answers
            // needed. Hands dealt must not exceed files available, and the result grid expects 10,
            // 20 or 30 dealt.
            numberOfHandsList.Clear();
            numberOfCorrectAnswersNeededList.Clear();
            numberOfHandsListPossible.Clear();

            numberOfHandsListPossible.Add(15);
            numberOfHandsListPossible.Add(15);
            numberOfHandsListPossible.Add(15);
            numberOfHandsListPossible.Add(30);
            numberOfHandsListPossible.Add(15);
            numberOfHandsListPossible.Add(15);
            numberOfHandsListPossible.Add(30);
            numberOfHandsListPossible.Add(15);
            numberOfHandsListPossible.Add(15);
            numberOfHandsListPossible.Add(60);


            numberOfHandsList.Add(10);
            numberOfHandsList.Add(10);
            numberOfHandsList.Add(10);
            numberOfHandsList.Add(20);
            numberOfHandsList.Add(10);
            numberOfHandsList.Add(10);
            numberOfHandsList.Add(20);
            numberOfHandsList.Add(10);
            numberOfHandsList.Add(10);
            numberOfHandsList.Add(30);

            numberOfCorrectAnswersNeededList.Add(8);
            numberOfCorrectAnswersNeededList.Add(8);
            numberOfCorrectAnswersNeededList.Add(8);
            numberOfCorrectAnswersNeededList.Add(15);
            numberOfCorrectAnswersNeededList.Add(8);
            numberOfCorrectAnswersNeededList.Add(8);
            numberOfCorrectAnswersNeededList.Add(15);
            numberOfCorrectAnswersNeededList.Add(8);
            numberOfCorrectAnswersNeededList.Add(8);
            numberOfCorrectAnswersNeededList.Add(20);
        }

		/// <summary>
        /// Loads an ICMSituation from XML-file
        /// </summary>
        public ICMSituation LoadICMSituationFromXML(string fileName)
        {
            // A missing or malformed file throws, and the exception reaches the caller.
            XmlSerializer serializer = new XmlSerializer(typeof(ICMSituation));
            TextReader tr = new StreamReader(fileName);
            ICMSituation situation = (ICMSituation)serializer.Deserialize(tr);
            tr.Close();

            return situation;
        }

        /// <summary>
        /// Loads an HTML-Lection based on the current language
        /// </summary>
        public void LoadHTMLLection(int lection)
        {
            // The parameter is the 0-based lesson index while files are numbered from 1. Index 0
            // loads lection1.html and help1.html from templates/<locale>.
            try
            {
                string backgroundImagePath = "";
                string s = "";

                // first is 1
                lection++;

                System.IO.StreamReader sr;
                string lang = SOLVETRA.ApplicationObject.CurrentApplication.LocaleManager.CurrentLocale.ToLower();

                // load lection
                string lectionHTMLFile = string.Format("lection{0}.html", lection);
                sr = new StreamReader(SOLVETRA.IO.Path.CombineWithApplicationStartupPath("templates", lang, lectionHTMLFile), true);
                string lectionHTML = sr.ReadToEnd();
                sr.Close();

                backgroundImagePath = SOLVETRA.IO.Path.Combine(imagePath, "start_back.jpg");
                // templateHTML must already be loaded by GetHTMLTemplates. Each page works on its
                // own copy with its own background.
                s = templateHTML.Replace("%BACKGROUNDIMAGE%", backgroundImagePath);

                lectionHTML = s.Replace("%CONTENT%", lectionHTML);
                webBrowserLection.DocumentText = lectionHTML;
                Application.DoEvents();

                // load help
                string helpLectionHTMLFile = string.Format("help{0}.html", lection);
                sr = new StreamReader(SOLVETRA.IO.Path.CombineWithApplicationStartupPath("templates", lang, helpLectionHTMLFile), true);
                string htmlHelpLection = sr.ReadToEnd();

                backgroundImagePath = SOLVETRA.IO.Path.Combine(imagePath, "info_back.jpg");
                s = templateHTML.Replace("%BACKGROUNDIMAGE%", backgroundImagePath);

                htmlHelpLection = s.Replace("%CONTENT%", htmlHelpLection);
                backgroundImagePath = SOLVETRA.IO.Path.Combine(imagePath, "tricks.gif");
                htmlHelpLection = htmlHelpLection.Replace("%TRICKSIMAGE%", backgroundImagePath);
                backgroundImagePath = SOLVETRA.IO.Path.Combine(imagePath, "tipps.gif");
                htmlHelpLection = htmlHelpLection.Replace("%TIPPSIMAGE%", backgroundImagePath);
                // The help text goes to the side browser on the training page.
                webBrowserTraining.DocumentText = htmlHelpLection;
                Application.DoEvents();

                sr.Close();
            }
            catch (Exception exception)
            {
                Log.Write(exception);
            }
        }

        /// <summary>
        /// RefreshLectionOverview
        /// </summary>
        public void RefreshLectionOverview()
        {
            simpleButtonLection1.ImageIndex = lectionStatus[0];
            simpleButtonLection2.ImageIndex = lectionStatus[1];
            simpleButtonLection3.ImageIndex = lectionStatus[2];
            simpleButtonLection4.ImageIndex = lectionStatus[3];
            simpleButtonLection5.ImageIndex = lectionStatus[4];
            simpleButtonLection6.ImageIndex = lectionStatus[5];
            simpleButtonLection7.ImageIndex = lectionStatus[6];
            simpleButtonLection8.ImageIndex = lectionStatus[7];
            simpleButtonLection9.ImageIndex = lectionStatus[8];
            simpleButtonLection10.ImageIndex = lectionStatus[9];
            simpleButtonLection1.Enabled = true;
            // A lesson button stays disabled only while its status is 5. Lesson 1 is always
            // available.
            simpleButtonLection2.Enabled = lectionStatus[1] != 5;
            simpleButtonLection3.Enabled = lectionStatus[2] != 5;
            simpleButtonLection4.Enabled = lectionStatus[3] != 5;
            simpleButtonLection5.Enabled = lectionStatus[4] != 5;
            simpleButtonLection6.Enabled = lectionStatus[5] != 5;
            simpleButtonLection7.Enabled = lectionStatus[6] != 5;
            simpleButtonLection8.Enabled = lectionStatus[7] != 5;
            simpleButtonLection9.Enabled = lectionStatus[8] != 5;
            simpleButtonLection10.Enabled = lectionStatus[9] != 5;

            int successNumber = 0;
            int selectLection = -1;

            for (int i = 0; i < lectionStatus.Count; i++)
            {
                if (lectionStatus[i] == 3)
                {
                    successNumber++;
                }

                // Preselects the first lesson that is not passed, or lesson 1 when all are passed.
                if (lectionStatus[i] == 4 || lectionStatus[i] == 5 || lectionStatus[i] == 2)
                {
                    if (selectLection == -1)
                    {
                        selectLection = i;
                    }
                }
            }
            if (selectLection == -1)
            {
                selectLection = 0;
            }

            SelectLection(selectLection);

            // "summary" takes {0} lessons passed and {1} the total of 10.
            labelControlSummary.Text = string.Format(ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "summary"), successNumber, 10);

            Application.DoEvents();
        }

        /// <summary>
        /// SelectLection
        /// </summary>
        public void SelectLection(int lection)
        {
            lastLection = lection;
            LoadHTMLLection(lection);
        }

        /// <summary>
        /// ShowAction
        /// </summary>
        public void ShowAction()
        {
            // HandLoaded may arrive off the UI thread, so the call is re-invoked on it.
            if (this.InvokeRequired == true)
            {
                Invoke(new Action(ShowAction));
            }
            else
            {
                // During a review the Push/Fold panel stays hidden.
                if (showSpecialHand == false)
                {
                    panelControlAction.Visible = true;
                    panelControlResult.Visible = false;
                }
            }
        }

        /// <summary>
        /// ShowICMSituationInTable
        /// </summary>
        public void ShowICMSituationInTable(ICMSituation icmSituation, int lection)
        {
            try
            {
                Information information = GetGameInformationFromICMSituation(icmSituation);
                string informationXML = Poker.Classes.Converters.ToXML(information);
                // Adds a highlight on Hero by rewriting the XML's closing tags. If ToXML ends
                // differently, the Replace changes nothing and no seat is highlighted.
                informationXML = informationXML.Replace("</gameflow></hand>", "<highlight player=\"Hero\" /></gameflow></hand>");

                List<SOLVETRA.Flash.FlashTable.CallParameter> parameters = new List<SOLVETRA.Flash.FlashTable.CallParameter>();
                parameters.Add(new SOLVETRA.Flash.FlashTable.CallParameter("string", "Name der Hand"));
                parameters.Add(new SOLVETRA.Flash.FlashTable.CallParameter("string", informationXML));
                flashTableICM.CallFlashFunction("addHand", parameters);
                Application.DoEvents();
            }
            catch (Exception exception)
            {
                Log.Write(exception);
            }
        }

        /// <summary>
        /// HidePlayerControls
        /// </summary>
        public void HidePlayerControls()
        {
            try
            {
                List<SOLVETRA.Flash.FlashTable.CallParameter> parameters = new List<SOLVETRA.Flash.FlashTable.CallParameter>();
                parameters.Add(new SOLVETRA.Flash.FlashTable.CallParameter("string", "off"));
                flashTableICM.CallFlashFunction("toggleRemote", parameters);
            }
            catch (Exception exception)
            {
                Log.Write(exception);
            }
        }

        /// <summary>
        /// ShowLection
        /// </summary>
        public void ShowLection()
        {
            RefreshLectionOverview();
            xtraTabControlPS.SelectedTabPage = xtraTabPageLection;
        }


        /// <summary>
        /// ShowStart
        /// </summary>
        public void ShowStart()
        {
            // -1 occurs only before the first selection. Setting 0 keeps later indexing valid, and
            // later calls, e.g. after a language change, go to the lesson overview.
            if (lastLection == -1)
            {
                lastLection = 0;
                xtraTabControlPS.SelectedTabPage = xtraTabPageStart;
            }
            else
            {
                LoadHTMLLection(lastLection);
                ShowLection();
            }
        }

        /// <summary>
        /// ShowTraining
        /// </summary>
        public void ShowTraining()
        {
            try
            {
                // lastHand is the 0-based position within the run and also the number of answers
                // given so far.
                lastHand = 0;
                panelControlAction.Visible = false;
                panelControlResult.Visible = false;
                simpleButtonNextHand.Visible = false;
                pictureBoxCorrect.Visible = false;
                pictureBoxIncorrect.Visible = false;
                simpleButtonNextHand.Text = ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "nexthand");

                // Starting or repeating marks the lesson open (4), but a passed lesson (3) stays
                // passed.
                if (lectionStatus[lastLection] != 3)
                {
                    lectionStatus[lastLection] = 4;
                }

                // The previous score for this lesson is dropped at the start of every run, so the
                // saved list only reflects the latest run.
                correctHandsOfLection[lastLection].Clear();
                lastICMSituationList.Clear();
                handIndexListActual.Clear();

                int actualNumberOfHands = numberOfHandsList[lastLection];
                int possibleNumberOfHands = numberOfHandsListPossible[lastLection];

                for (int i = 0; i < possibleNumberOfHands; i++)
                {
                    handIndexListActual.Add(i);
                }

                int randomNumber = 0;

                // Picks a random subset of the lesson's hand files. Lesson 1 has 15 files and
                // deals 10, so 5 random indices are dropped and the remaining 10 are shuffled.
                for (int i = 0; i < possibleNumberOfHands - actualNumberOfHands; i++)
                {
                    // GetRandomNumber includes its upper bound, so Count - 1 is the last valid
                    // index.
                    randomNumber = GetRandomNumber(0, handIndexListActual.Count - 1);
                    handIndexListActual.RemoveAt(randomNumber);
                }

                // Shuffle Array
                handIndexListActual = SOLVETRA.Array.Shuffle(handIndexListActual);

                xtraTabControlPS.SelectedTabPage = xtraTabPageTraining;
                showSpecialHand = false;
                ShowNextHand();
            }
            catch (Exception exception)
            {
                Log.Write(exception);
            }

        }

        /// <summary>
        /// ShowNextHand
        /// </summary>
        public void ShowNextHand()
        {
            panelControlAction.Visible = false;
            panelControlResult.Visible = false;
            simpleButtonNextHand.Visible = false;
            pictureBoxCorrect.Visible = false;
            pictureBoxIncorrect.Visible = false;

            string lectionNumber = (lastLection + 1).ToString();

            // Deals while hands remain in the run. Once lastHand reaches the run size, or while
            // reviewing, it shows the result page instead.
            if (lastHand < numberOfHandsList[lastLection] && showSpecialHand == false)
            {
                // Hand files are numbered from 1, so index 0 loads lections/<lesson number>/1.xml.
                int handFileNumber = handIndexListActual[lastHand] + 1;
                string xmlFileName = SOLVETRA.IO.Path.CombineWithApplicationStartupPath("lections", lectionNumber, string.Format("{0}.xml", handFileNumber));
                icmSituationActual = LoadICMSituationFromXML(xmlFileName);
                // lastICMSituationList keeps the dealt order, so its positions match lastHand and
                // the review links.
                lastICMSituationList.Add(icmSituationActual);
                ShowICMSituationInTable(icmSituationActual, lastLection);
                // "actuallectionandhand" takes {0} lesson number, {1} 1-based hand number and {2}
                // hands in the run.
                labelControlActualLectionAndHand.Text = string.Format(ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "actuallectionandhand"), lectionNumber, lastHand + 1, handIndexListActual.Count);
                Application.DoEvents();
            }
            else
            {
                ShowLectionResult();
            }
        }

        /// <summary>
        /// ShowSpecialHand
        /// </summary>
        public void ShowSpecialHand(int icmIndex)
        {
            // Review mode has three effects. ShowAction stops showing Push/Fold when Flash reports
            // the hand loaded, the next ShowNextHand goes back to the result page instead of
            // dealing, and ShowLectionResult skips grading. ShowLectionResult clears the flag
            // again.
            showSpecialHand = true;
            panelControlAction.Visible = false;
            panelControlResult.Visible = true;


            simpleButtonNextHand.Visible = true;
            pictureBoxCorrect.Visible = false;
            pictureBoxIncorrect.Visible = false;
            // In review the Next button leads back to the result page, so it gets the result
            // caption.
            simpleButtonNextHand.Text = ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "showresult");

            // Update Table
            ShowICMSituationInTable(lastICMSituationList[icmIndex], 10);

            List<string> pairs = new List<string>();
            List<string> suited = new List<string>();
            List<string> offsuited = new List<string>();

            // Parses the push range the same way as ShowResult does.
            List<string> listHandRange = SOLVETRA.String.SplitToList(lastICMSituationList[icmIndex].HeroPushRange, " ");
            string hand = "";
            for (int i = 0; i < listHandRange.Count; i++)
            {
                hand = listHandRange[i];
                hand = hand.Replace(",", "");
                if (!hand.Contains("%"))
                {
                    if (hand.Contains("Any") || hand.Contains("two"))
                    {
                        offsuited.Clear();
                        suited.Clear();
                        pairs.Clear();
                        offsuited.Add("Any two");
                        suited.Add("Any two");
                        pairs.Add("Any two");
                    }
                    else if (hand.Contains("x"))
                    {
                        suited.Add(hand);
                        offsuited.Add(hand);
                    }
                    else if (hand.Contains("s"))
                    {
                        suited.Add(hand);
                    }
                    else if (hand.Contains("o"))
                    {
                        offsuited.Add(hand);
                    }
                    else
                    {
                        pairs.Add(hand);
                    }
                }
            }

            labelControlHandrangePairs.Text = string.Format("{0} {1}", ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "pairs"), SOLVETRA.String.Concatenate(" ", pairs));
            labelControlHandrangeSuited.Text = string.Format("{0} {1}", ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "suited"), SOLVETRA.String.Concatenate(" ", suited));
            labelControlHandrangeOffsuited.Text = string.Format("{0} {1}", ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "offsuited"), SOLVETRA.String.Concatenate(" ", offsuited));



            // Correctness comes from the positions stored during the run. No new answer is taken
            // here.
            if (correctHandsOfLection[lastLection].Contains(icmIndex))
            {
                labelControlDecision.Text = ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "correct");
                pictureBoxCorrect.Visible = true;
            }
            else
            {
                labelControlDecision.Text = ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "incorrect");
                pictureBoxIncorrect.Visible = true;
            }
            xtraTabControlPS.SelectedTabPage = xtraTabPageTraining;
            Application.DoEvents();

        }

        /// <summary>
        /// ShowResult
        /// </summary>
        public void ShowResult(Poker.ICMSituation.Action action)
        {
            List<string> pairs = new List<string>();
            List<string> suited = new List<string>();
            List<string> offsuited = new List<string>();

            List<string> listHandRange = SOLVETRA.String.SplitToList(icmSituationActual.HeroPushRange, " ");
            
            string hand = "";
            // Tokens are split on spaces, trailing commas are stripped, and tokens with "%" are
            // skipped. "22+, A2s+, KTo+" gives pairs "22+", suited "A2s+" and offsuited "KTo+".
            for (int i = 0; i < listHandRange.Count; i++)
            {
                hand = listHandRange[i];
                hand = hand.Replace(",", "");
                if (!hand.Contains("%"))
                {
                    // Tested before the letter checks because "two" contains "o" and would
                    // otherwise be filed as offsuited. "Any two" replaces whatever the three lists
                    // held.
                    if (hand.Contains("Any") || hand.Contains("two"))
                    {
                        offsuited.Clear();
                        suited.Clear();
                        pairs.Clear();
                        offsuited.Add("Any two");
                        suited.Add("Any two");
                        pairs.Add("Any two");
                    }
                    else if (hand.Contains("x"))
                    {
                        suited.Add(hand);
                        offsuited.Add(hand);
                    }
                    else if (hand.Contains("s"))
                    {
                        suited.Add(hand);
                    }
                    else if (hand.Contains("o"))
                    {
                        offsuited.Add(hand);
                    }
                    else
                    {
                        pairs.Add(hand);
                    }
                }

            }

            labelControlHandrangePairs.Text = string.Format("{0} {1}", ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "pairs"), SOLVETRA.String.Concatenate(" ", pairs));
            labelControlHandrangeSuited.Text = string.Format("{0} {1}", ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "suited"), SOLVETRA.String.Concatenate(" ", suited));
            labelControlHandrangeOffsuited.Text = string.Format("{0} {1}", ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "offsuited"), SOLVETRA.String.Concatenate(" ", offsuited));

            // icmSituationActual must be the hand dealt by the latest ShowNextHand.
            if (action == icmSituationActual.CorrectAction)
            {
                labelControlDecision.Text = ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "correct");
                pictureBoxCorrect.Visible = true;
                // Records the position in the run, not the hand file number. This keeps it in line
                // with lastICMSituationList and the result page links.
                correctHandsOfLection[lastLection].Add(lastHand);
            }
            else
            {
                labelControlDecision.Text = ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "incorrect");
                pictureBoxIncorrect.Visible = true;
            }

            // On the last hand the Next button takes the result caption.
            if (lastHand == numberOfHandsList[lastLection] - 1)
            {
                simpleButtonNextHand.Text = ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "showresult");
            }
            simpleButtonNextHand.Visible = true;
            panelControlAction.Visible = false;
            panelControlResult.Visible = true;
            // Incremented after recording so the stored index is the hand just answered. After the
            // last hand it equals the run size, and the next click on Next lands in
            // ShowLectionResult.
            lastHand++;
            Application.DoEvents();
        }

        /// <summary>
        /// ShowLectionResult
        /// </summary>
        public void ShowLectionResult()
        {
            // Stays empty when nothing is graded, so a review or a repeat of a passed lesson shows
            // no banner.
            string finalTest = "";
            for (int i = 0; i < lectionStatus.Count; i++)
            {
                // Only the lesson just played is graded, and only while its status is 4 and no
                // hand is being reviewed. ShowTraining sets 4 unless the lesson was already
                // passed, so repeating a passed lesson never downgrades it and shows no pass or
                // fail banner.
                if (lectionStatus[i] == 4 && lastLection == i && showSpecialHand == false)
                {
                    // The threshold comes from numberOfCorrectAnswersNeededList. Lessons with 10
                    // hands need 8, those with 20 need 15, and lesson 10 needs 20 of its 30.
                    if (correctHandsOfLection[i].Count >= numberOfCorrectAnswersNeededList[lastLection])
                    {
                        lectionStatus[i] = 3;
                        finalTest = string.Format("<h3 style=\"color:009900\">{0}</h3>", ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "lectionsuccess"));
                    }
                    else
                    {
                        if (lectionStatus[i] != 3)
                        {
                            lectionStatus[i] = 2;
                        }
                        finalTest = string.Format("<h3 style=\"color:990000\">{0}</h3>", ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "lectionfailure"));
                    }
                }
            }

            string backgroundImagePath = SOLVETRA.IO.Path.Combine(imagePath, "result_back.jpg");
            string s = templateHTML.Replace("%BACKGROUNDIMAGE%", backgroundImagePath);

            string imageCorrect = SOLVETRA.IO.Path.Combine(imagePath, "correct.gif");
            string imageIncorrect = SOLVETRA.IO.Path.Combine(imagePath, "incorrect.gif");
            string result = "";

            result += string.Format("<h3 style=\"color:000000\">{0}</h3>", ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "result"));

            string correctAnswersString = ApplicationObject.CurrentApplication.LocaleManager.GetLocaleStringFromSection("misc", "correctAnswers");
            correctAnswersString = string.Format("<h4 style=\"color:000000\">{0}</h4>",correctAnswersString);

            // The locale text is wrapped in h4 before it is formatted. "correctAnswers" must
            // therefore hold {0} for correct answers and {1} for hands dealt, e.g. 8 and 10.
            result += string.Format(correctAnswersString, correctHandsOfLection[lastLection].Count, lastICMSituationList.Count);

            result += finalTest;
            string text = "";
            string cards = "";
            string link = "";
            int j = 0;
            // The grid expects 10, 20 or 30 hands in the run. With 20 or 30 it has 10 rows of 2 or
            // 3 cells. Any other count falls to a fixed 5 by 2 grid that reads exactly ten entries
            // of lastICMSituationList.
            if (lastICMSituationList.Count == 30 || lastICMSituationList.Count == 20)
            {
                result += "<table cellspacing=2 cellpadding=2>";
                j = 0;
                for (int i = 0; i < 10; i++)
                {
                    result += "<tr>";
                    for (int j2 = 0; j2 < lastICMSituationList.Count / 10; j2++)
                    {
                        // Each icon links to ";" plus the hand's 0-based position in the run.
                        // webBrowserLectionResult_Navigating catches this link and opens that hand
                        // for review. ShowResult stored the same positions in
                        // correctHandsOfLection.
                        link = ";" + j.ToString();
                        text = "<a href=\"" + link + "\"><img width=16 height=16 src=\"" + imageIncorrect + "\" border=0></a>";
                        if (correctHandsOfLection[lastLection].Contains(j))
                        {
                            text = "<a href=\"" + link + "\"><img width=16 height=16 src=\"" + imageCorrect + "\" border=0></a>";
                        }
                        cards = CardsToHTMLImage(lastICMSituationList[j].HeroCards);
                        result = result + "<td style=\"color:000000\">" + (j + 1).ToString() + ".</td><td style=\"color:000000\">" + cards + "</td><td>" + text + "</td>";
                        j++;
                        
                    }
                    result += "</tr>";
                }
            }
            else
            {
                result = result + "<table cellspacing=4 cellpadding=4>";
                j = 0;
                for (int i = 0; i < 5; i++)
                {
                    result += "<tr>";
                    for (int j2 = 0; j2 < 2; j2++)
                    {
                        link = ";" + j.ToString();
                        text = "<a href=\"" + link + "\"><img width=16 height=16 src=\"" + imageIncorrect + "\" border=0></a>";
                        if (correctHandsOfLection[lastLection].Contains(j))
                        {
                            text = "<a href=\"" + link + "\"><img width=16 height=16 src=\"" + imageCorrect + "\" border=0></a>";
                        }
                        cards = CardsToHTMLImage(lastICMSituationList[j].HeroCards);
                        result = result + "<td style=\"color:000000\">" + (j + 1).ToString() + ".</td><td style=\"color:000000\">" + cards + "</td><td>" + text + "</td>";
                        j++;
                    }
                    result += "</tr>";

                }
            }
            result += "</table>";

            result = s.Replace("%CONTENT%", result);
            webBrowserLectionResult.DocumentText = result;
            Application.DoEvents();

            // Unlocking runs only after a real run, not after a single hand was reviewed. A passed
            // lesson (3) moves the next lesson from locked (5) to open (4). A next lesson that is
            // already open, passed or failed keeps its status.
            if (showSpecialHand == false)
            {
                int lection = lastLection + 1;
                // Index 9 is the last lesson. This bound keeps the last lesson from reading
                // lectionStatus[10].
                if (lection < 10)
                {
                    if (lectionStatus[lastLection] == 3 && lectionStatus[lection] == 5)
                    {
                        lectionStatus[lection] = 4;
                    }
                }
            }
            else
            {
                showSpecialHand = false;
            }

            Application.DoEvents();
            xtraTabControlPS.SelectedTabPage = xtraTabPageLectionResult;
        }

        #endregion


        #region private event functions

        /// <summary>
        /// barSubItemLanguage_Popup
        /// </summary>
        private void barSubItemLanguage_Popup(object sender, EventArgs e)
        {
            CreateLanguageMenu();
        }

        /// <summary>
        /// barItemLanguage_ItemClick
        /// </summary>
        private void barItemLanguage_ItemClick(object sender, ItemClickEventArgs e)
        {
            string locale = (string)e.Item.Tag;
            ApplicationObject.CurrentApplication.LocaleManager.CurrentLocale = locale;
            // SetLanguageStrings reloads the templates and calls ShowStart, so switching language
            // leaves the current page for the lesson overview.
            SetLanguageStrings();
        }

        /// <summary>
        /// barButtonItemClose_ItemClick
        /// </summary>
        private void barButtonItemClose_ItemClick(object sender, ItemClickEventArgs e)
        {
            CloseApplication();
        }

        /// <summary>
        /// barButtonItemShowHelp_ItemClick
        /// </summary>
        private void barButtonItemShowHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// barButtonItemAbout_ItemClick
        /// </summary>
        private void barButtonItemAbout_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowAbout();
        }

        /// <summary>
        /// MainForm_HelpRequested
        /// </summary>
        private void MainForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        /// <summary>
        /// MainForm_FormClosing
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveSettings();
        }

        /// <summary>
        /// simpleButtonStartTraining_Click
        /// </summary>
        private void simpleButtonStartTraining_Click(object sender, EventArgs e)
        {
            ShowLection();
        }

        /// <summary>
        /// simpleButtonStartLection_Click
        /// </summary>
        private void simpleButtonStartLection_Click(object sender, EventArgs e)
        {
            ShowTraining();
        }

        /// <summary>
        /// labelControlBackToMenu_Click
        /// </summary>
        private void labelControlBackToMenu_Click(object sender, EventArgs e)
        {
            ShowLection();
        }

        /// <summary>
        /// flashTableICM_HandLoaded
        /// </summary>
        private void flashTableICM_HandLoaded(object sender, EventArgs e)
        {
            ShowAction();
        }

        /// <summary>
        /// simpleButtonLection_Click
        /// </summary>
        private void simpleButtonLection_Click(object sender, EventArgs e)
        {
            SimpleButton sb = sender as SimpleButton;
            try
            {
                // Tag holds the 0-based lesson index as text, "0" for Lektion 1. A failed
                // conversion falls back to lesson 1.
                int lection = System.Convert.ToInt32(sb.Tag);
                SelectLection(lection);
            }
            catch (Exception exception)
            {
                SelectLection(0);
                Log.Write(exception);
            }
        }

        /// <summary>
        /// simpleButtonFold_Click
        /// </summary>
        private void simpleButtonFold_Click(object sender, EventArgs e)
        {
            DoAction(Poker.ICMSituation.Action.Fold);
        }

        /// <summary>
        /// simpleButtonPush_Click
        /// </summary>
        private void simpleButtonPush_Click(object sender, EventArgs e)
        {
            DoAction(Poker.ICMSituation.Action.Push);
        }


        /// <summary>
        /// simpleButtonBackToMenu_Click
        /// </summary>
        private void simpleButtonBackToMenu_Click(object sender, EventArgs e)
        {
            ShowLection();
        }

        /// <summary>
        /// simpleButtonRepeatLection_Click
        /// </summary>
        private void simpleButtonRepeatLection_Click(object sender, EventArgs e)
        {
            ShowTraining();
        }

        /// <summary>
        /// simpleButtonNextHand_Click
        /// </summary>
        private void simpleButtonNextHand_Click(object sender, EventArgs e)
        {
            ShowNextHand();
        }

        /// <summary>
        /// webBrowserLectionResult_Navigating
        /// </summary>
        private void webBrowserLectionResult_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            try
            {
                string url = e.Url.ToString();
                // Review links contain ";" and are cancelled so the result page stays loaded. The
                // navigation caused by assigning DocumentText has no ";" and goes through.
                if (url.Contains(";"))
                {
                    e.Cancel = true;
                }

                // The text after the semicolon is the 0-based hand position, so ";7" opens the
                // eighth hand dealt.
                List<string> urlParts = SOLVETRA.String.SplitToList(url, ";");

                if (urlParts.Count >= 2)
                {
                    int index = SOLVETRA.String.ToInt32(urlParts[1], 0);
                    ShowSpecialHand(index);
                }
            }
            catch (Exception exception)
            {
                SOLVETRA.Debug.Log.Write(exception);
            }
        }

        #endregion


        #region private data

        DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeelPS;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageStart;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageTraining;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageLection;
        private DevExpress.XtraBars.Bar barMenu;
        private DevExpress.XtraBars.BarButtonItem barButtonItemNew;
        private DevExpress.XtraBars.BarSubItem barSubItemFile;
        private DevExpress.XtraBars.BarButtonItem barButtonItemClose;
        private DevExpress.XtraBars.BarManager barManagerPS;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarStaticItem barStaticItemStatusBar;
        private DevExpress.XtraBars.BarSubItem barSubItemHelp;
        private DevExpress.XtraBars.BarButtonItem barButtonItemShowHelp;
        private DevExpress.XtraBars.BarSubItem barSubItemLanguage;
        private System.Windows.Forms.ImageList imageListSmall;
        private System.Windows.Forms.ImageList imageListLarge;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAbout;
        private DevExpress.XtraBars.BarCheckItem barCheckItemEnglish;
        private DevExpress.XtraTab.XtraTabControl xtraTabControlPS;
        private DevExpress.XtraEditors.PanelControl panelControlStart;
        private System.Windows.Forms.WebBrowser webBrowserStart;
        private System.Windows.Forms.WebBrowser webBrowserLection;
        private DevExpress.XtraEditors.SimpleButton simpleButtonStartTraining;
        private DevExpress.XtraEditors.SimpleButton simpleButtonStartLection;
        private DevExpress.XtraEditors.SimpleButton simpleButtonNextHand;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageLectionResult;
        private DevExpress.XtraEditors.PanelControl panelControlLection;
        private DevExpress.XtraEditors.PanelControl panelControlTraining;
        private DevExpress.XtraEditors.PanelControl panelControlLectionResult;
        private System.Windows.Forms.WebBrowser webBrowserLectionResult;
        private DevExpress.XtraEditors.SimpleButton simpleButtonBackToMenu;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRepeatLection;
        private DevExpress.XtraEditors.LabelControl labelControlBackToMenu;
        private DevExpress.XtraEditors.PanelControl panelControlLections;
        private SOLVETRA.Flash.FlashTable flashTableICM;
        private DevExpress.XtraEditors.LabelControl labelControlActualLectionAndHand;
        private DevExpress.XtraBars.BarSubItem barSubItemExtras;
        private DevExpress.XtraBars.BarButtonItem barButtonItemCheckForUpdates;
        private DevExpress.XtraBars.BarCheckItem barCheckItemAutoCheckForUpdates;
        private DevExpress.XtraEditors.PanelControl panelControlResult;
        private System.Windows.Forms.PictureBox pictureBoxIncorrect;
        private DevExpress.XtraEditors.LabelControl labelControlDecision;
        private System.Windows.Forms.WebBrowser webBrowserTraining;
        private System.Windows.Forms.PictureBox pictureBoxCorrect;
        private DevExpress.XtraEditors.SimpleButton simpleButtonPush;
        private DevExpress.XtraEditors.SimpleButton simpleButtonFold;
        private DevExpress.XtraEditors.LabelControl labelControlHandrangeOffsuited;
        private DevExpress.XtraEditors.LabelControl labelControlHandrangeSuited;
        private DevExpress.XtraEditors.LabelControl labelControlHandrangePairs;
        private DevExpress.XtraEditors.LabelControl labelControlOtherCards;
        private DevExpress.XtraEditors.PanelControl panelControlAction;
        private DevExpress.XtraEditors.LabelControl labelControlDecide;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLection1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLection10;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLection9;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLection8;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLection7;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLection6;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLection5;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLection4;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLection3;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLection2;
        private System.Windows.Forms.PictureBox pictureBox2;
		private DevExpress.XtraEditors.PanelControl panelControlSummary;
		private DevExpress.XtraEditors.LabelControl labelControlHint;
        private DevExpress.XtraEditors.LabelControl labelControlSummary;
        private System.Windows.Forms.PictureBox pictureBox1;
        #endregion





    }
}

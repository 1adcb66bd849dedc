using System;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        private bool LoadingForm1 = false;
        private bool NeedToSaveColumnOrder = false;
        private bool NeedToSaveColumnWidth = false;
        private bool TrackOperatingTime = false;
        private bool TCPEntryVerified = true;
        private int TCPSecondsElapsedForVerification = 0;
        private string LastEnteredCall = "";
        private int SoftwareRegisterIterationCounter = 0;
        private bool PostContestMode = false;
        private string[] LookupSectionAbbreviation = new string[40];
        private string[] LookupSectionName = new string[40];

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            LoadingForm1 = true;
            MainWorker.LoadSettings();
            fillFieldsWhenTabbingFromCallToolStripMenuItem.Checked = Variables.FillFieldsWhenTabbingFromCall;
            listPreviousContactsToolStripMenuItem.Checked = Variables.ListPreviousMatchesOnCallTab;
            recordRSTToolStripMenuItem.Checked = Variables.RecordRST;
            leapOverRSTFieldToolStripMenuItem.Checked = Variables.LeapOverRSTFields;
            leapOverRSTFieldToolStripMenuItem.Enabled = Variables.RecordRST;
            QSOList.LoadLog();
            PopulaterMasterSectionList();
            AssignLabelsAndEventsOnLoad();
            SetToolTips();
            SetToolTipsStatic();
            PopulateExchangeLabels();
            LoadColumnOrder();
            LoadColumnWidth();
            AssignColors();
            ReloadLogViews();
            ColorDXLabelHeadersForCurrentBand();
            UpdateTitleBar();
            StartDXSpots();
            StartNetwork();
            LoadingForm1 = false;
        }

        /// <summary>
        /// Rebuilds multipliers, zone colours, score and the recent-contacts list from the log.
        /// </summary>
        private void ReloadLogViews()
        {
            UpdateMultiplierListsOnLoad();
            ColorSectionsWorkedOnLoad();
            UpdateScoreLabels();
            MainWorker.ListCallsInMainList(this, listView1, -1);
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            CloseForm1Routine();
        }
    }
}

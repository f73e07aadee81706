/*
 * Shows a read-only license detail dialog for one product. The constructor stores the product
 * name, version and environment in a new Common, calls AutoLogin, and then fills the text boxes,
 * the seat summary and the module list from m_Common.RU. Extra-data flags read through Utils hide
 * the agreement and save features under REMOTEAPP and decide whether the revoke button is enabled.
 * The agreement button downloads a PDF after a HEAD probe and opens it. The save button writes a
 * text report of the values shown, and the revoke button releases the license and records that in
 * m_Common.Revoked before closing.
 */
using LicenseCheckerClientNET.Properties;
using LicenseCheckerCommon;
using LicenseCheckerCommon.CommonClasses;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace LicenseCheckerClientNET
{
    public class frm_Info : System.Windows.Forms.Form
    {
#region " Fields "
        private Utils m_Utils;
        private Common m_Common;
        private IContainer components;
        private Button btnOK;
        private Button btnAgreement;
        private Button btnSaveAs;
        private SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Gives callers the form's Common instance, which includes the Revoked flag that
        /// btn_Revoke_Click sets.
        /// </summary>
        public Common lcCommon
        {
            get
            {
                return m_Common;
            }
        }
        /// <summary>
        /// Both the download target and the file that gets opened: if a download fails, a copy
        /// already in this folder is still used.
        /// </summary>
        public string LocalAgreementFilePath => Path.Combine(m_Common.RU.CommonAppDataPath, "Agreement.pdf");
        public string RemoteAgreementFileUrl => m_Common.RU.AgreementFileName;

        #endregion
        private BindingSource commonLicenseResponseBindingSource;
        private TabControl LicenseTabControl;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TextBox txtProductName;
        private Label lblProductName;
        private TextBox txtLoginUser;
        private Label lblLoginUser;
        private TextBox txtEnvironmentData;
        private Label lblEnvironmentData;
        private TextBox txtSession;
        private Label lblCurrentSession;
        private TextBox txtCreationDate;
        private Label lblCreationDate;
        private TextBox txtProductVersion;
        private Label lblProductVersion;
        private TextBox txtExpirationDate;
        private Label lblExpirationDate;
        private ListView lvModules;
        private ColumnHeader lvColName;
        private ColumnHeader lvColDate;
        private Label lblModules;
        private PictureBox pictureBox1;
        private Button btn_Revoke;

#region " Constructor "
        /// <summary>
        /// The order of steps matters. txtLoginUser is filled from RU.User before AutoLogin runs,
        /// while the dates, modules and seat counts are read after it. Utils is built on the same
        /// Common instance once AutoLogin has returned.
        /// </summary>
        public frm_Info(string productName, string productVersion, string environmentData, bool productWithReleases)
        {
            this.InitializeComponent();
            // Replaces the designer widths of 151 and 71 for the two columns.
            lvColName.Width = 135;
            lvColDate.Width = 70;

            m_Common = new Common();
            m_Common.Revoked = false;

            m_Common.ProductName = productName;
            m_Common.ProductVersion = productVersion;
            m_Common.EnvironmentData = environmentData;
            m_Common.ProductWithReleases = productWithReleases;

            txtProductName.Text = m_Common.ProductName;
            txtProductVersion.Text = m_Common.ProductVersion;
            txtEnvironmentData.Text = m_Common.EnvironmentData;
            txtLoginUser.Text = m_Common.RU.User;

            m_Common.AutoLogin();

            AddEnabledModulesToListView(m_Common.RU.EnabledModules);

            // The date is written out as dd/MM/yyyy HH:mm:ss and then re-read by GetDisplayDate,
            // which keeps only the first ten characters. A year of 2999 or later is shown as
            // "Nessuna".
            txtCreationDate.Text = GetDisplayDate(m_Common.RU.CreationDate.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
            txtExpirationDate.Text = GetDisplayDate(m_Common.RU.ExpirationDate.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
            
            m_Utils = new Utils(m_Common);
            // For example, 3 used seats out of 10 with AutoRevoke equal to "1" reads "3 su un
            // totale di 10 (Flottante)". Any other AutoRevoke value adds " (Licenza singola)"
            // instead.
            txtSession.Text = m_Common.RU.SeatsUsed + " su un totale di " + m_Common.RU.Seats;
            txtSession.Text += m_Utils.GetExtraData("AutoRevoke").Equals("1") ? " (Flottante)" : " (Licenza singola)";
            if (string.IsNullOrEmpty(m_Common.RU.AgreementFileName))
            {
                btnAgreement.Enabled = false;
            }
            // Revoke is enabled only when the Revoke extra data is exactly "1" and Common reports
            // being online.
            btn_Revoke.Enabled = (m_Utils.GetExtraData("Revoke").Equals("1") && m_Common.Online);
        }
#endregion
#region " Events "
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        private void AgreementButton_Click(object sender, System.EventArgs e)
        {
            if (m_Utils.GetExtraData("REMOTEAPP").Equals("1"))
            {
                MessageBox.Show("Funzionalità non disponibile in configurazione REMOTEAPP!");
                return;
            }
            // The result is empty only when no local copy exists after the download attempt.
            string filePath = GetAgreementPath();
            if (string.IsNullOrEmpty(filePath))
            {
                MessageBox.Show(Resources.ErrorAgreementDocNotAvailable);
                return;
            }

            // UseShellExecute hands the path to the shell, so the file opens in whatever program
            // is registered for its type.
            Process.Start(new ProcessStartInfo(filePath) { UseShellExecute = true });
        }
        private void SaveASButton_Click(object sender, System.EventArgs e)
        {
            if (m_Utils.GetExtraData("REMOTEAPP").Equals("1"))
            {
                MessageBox.Show("Funzionalità non disponibile in configurazione REMOTEAPP!");
                return;
            }
            // Suggests the setting's name followed by "-" and the machine name. The file itself is
            // written only in saveFileDialog1_FileOk.
            this.saveFileDialog1.FileName = Settings.Default.ExportLicenseDataFileName + "-" + Environment.MachineName;
            this.saveFileDialog1.ShowDialog();
        }
        /// <summary>
        /// Runs only after the user confirms a file name. File.CreateText replaces any existing
        /// file. Every value is taken from the controls' text, so the report matches the screen,
        /// including "Nessuna" and the seat suffix.
        /// </summary>
        private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            using (StreamWriter file = File.CreateText(saveFileDialog1.FileName))
            {
                file.WriteLine(@"[Product Information Properties]");
                file.WriteLine(DateTime.Now.ToLongDateString());
                file.WriteLine("Machine name: " + Environment.MachineName);
                file.WriteLine("Product name: " + txtProductName.Text + " - Version: " + txtProductVersion.Text);
                file.WriteLine("User: " + txtLoginUser.Text);
                file.WriteLine("Session: " + txtSession.Text);
                file.WriteLine("License activation date: " + txtCreationDate.Text);
                file.WriteLine("License expiration date: " + txtExpirationDate.Text);
                file.WriteLine("Platform: " + txtEnvironmentData.Text);
                // This count includes the bold type header rows whenever more than one module type
                // is listed.
                file.WriteLine("Enabled Modules (" + lvModules.Items.Count + "): " );
                foreach (ListViewItem v in this.lvModules.Items)
                {
                    var arrItems = v.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text);
                    // Joins the cells of each row with four tab characters. A header row therefore
                    // ends with four tabs before its empty date cell.
                    file.WriteLine(String.Join(new String('\t', 4), arrItems.ToArray()));
                }
                file.Flush();
                file.Close();
            }
        }
        #endregion
        #region " Format Date "
        /// <summary>
        /// Returns null for input shorter than ten characters or when the first ten characters do
        /// not parse as dd/MM/yyyy. Module ExpirationDate strings arrive here unchanged, so they
        /// must begin in that form to be shown.
        /// </summary>
        static string GetDisplayDate(string dateTime)
        {
            if (string.IsNullOrEmpty(dateTime) || dateTime.Length < 10)
            {
                return null;
            }
            string datePart = dateTime.Substring(0, 10);

            if (DateTime.TryParseExact(datePart, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d))
            {
                if (d.Year < 2999)
                {
                    return datePart;
                }
                else
                {
                    return "Nessuna";
                }
            }
            return null;
        }

        /// <summary>
        /// Needs the full dd/MM/yyyy HH:mm:ss form and compares it with the local time. Blank,
        /// date-only or unparsable values all count as not expired, so they are never shown in red.
        /// </summary>
        static bool IsExpired(string dateTime)
        {
            if (string.IsNullOrWhiteSpace(dateTime))
            {
                return false;
            }

            if (!DateTime.TryParseExact(dateTime, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d))
            {
                return false;
            }
            return d < DateTime.Now;
        }
        #endregion
        /// <summary>
        /// Groups the modules by Type in the order each type first appears. Each module is then
        /// added under its group, in array order. A null array leaves the list empty.
        /// </summary>
        private void AddEnabledModulesToListView(LicenseCheckerCommon.CommonClasses.EnabledModule[] enabledModules)
        {
            if (enabledModules == null) return;

            // Suddivisione per tipologia (es. Application, Module, Database, Additional)
            var moduleTypes = enabledModules.GroupBy(p => p.Type);
            foreach (var l_type in moduleTypes)
            {
                // Comparsa di più tipologie abilitate
                if (moduleTypes.Count() > 1)
                {
                    ListViewItem item = new ListViewItem(new string[] { l_type.Key, "" });
                    item.SubItems[0].Font = new Font(lvModules.Font, FontStyle.Bold);
                    this.lvModules.Items.Add(item);
                }

                foreach (var m in enabledModules.Where(p => p.Type == l_type.Key))
                {
                    ListViewItem item = new ListViewItem(new string[] { m.ModuleName, GetDisplayDate(m.ExpirationDate) });

                    // Se modulo con licenza scaduta, colora la scritta in rosso
                    if (IsExpired(m.ExpirationDate))
                    {
                        // Without turning off UseItemStyleForSubItems, the ListView would ignore
                        // the red colour on the date cell.
                        item.SubItems[1].ForeColor = Color.Red;
                        item.UseItemStyleForSubItems = false;
                    }
                    this.lvModules.Items.Add(item);
                }
            }
        }
        /// <summary>
        /// Any download error is swallowed, including one thrown by WebRequest.Create inside
        /// URLExists for a bad or empty URL. After that, only whether the local file exists decides
        /// the result.
        /// </summary>
        private string GetAgreementPath()
        {
            // Download remote Agreement
            try
            {
                using (WebClient client = new WebClient())
                {
                    if (URLExists(RemoteAgreementFileUrl))
                    {
                        client.DownloadFile(RemoteAgreementFileUrl, LocalAgreementFilePath);
                    }
                }
            }
            catch { }

            if (!File.Exists(LocalAgreementFilePath))
            {
                return string.Empty;
            }
            else
            {
                return LocalAgreementFilePath;
            }
        }
        /// <summary>
        /// Sends a HEAD request with a 1200 ms timeout. Any failure, such as a timeout, a DNS error
        /// or a status that makes GetResponse throw, returns false. Create runs outside the try
        /// block, so a malformed URL throws to the caller instead of returning false.
        /// </summary>
        public static bool URLExists(string url)
        {
            bool urlExists = true;
            //Creating the WebRequest
            WebRequest request = WebRequest.Create(url);
            // Setting Timeout to speed up question if not present.
            request.Timeout = 1200;
            //Setting the Request method HEAD.
            request.Method = "HEAD";
            //Getting the Web Response.
            try
            {
                request.GetResponse().Close();
                //If no exception thrown, webrequest.getresponse() succeeded so return true (page exists)
            }
            catch
            {
                //If exception thrown, then couldn't get response from address so it doesn't exist.
                urlExists = false;
            }
            return urlExists;
        }
        public void CenterWindow()
        {
            CenterToScreen();
        }

        /// <summary>
        /// Calls RevokeLicense(false) only after the user answers Yes. On success, Revoked is set
        /// and the form closes once the message box returns OK. On failure, an error is shown and
        /// the form stays open.
        /// </summary>
        private void btn_Revoke_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Procedere al rilascio della licenza?", "Conferma Operazione",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                if (m_Common.RevokeLicense(false).esitoLC == EsitoLC.Positivo)
                {
                    if (MessageBox.Show(Resources.RevokeLicenseOK,
                                        m_Common.ProductName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        m_Common.Revoked = true;
                        this.Close();
                    }
                }
                else
                {
                    MessageBox.Show(Resources.RevokeLicenseError,
                                    m_Common.ProductName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        #region Designer

        /// <summary>
        /// Disposes the components container that InitializeComponent creates, then lets the base
        /// Form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout: a banner picture on the left, a two-tab control on the right and four
        /// buttons along the bottom. Event handlers are wired here, so renaming a handler must be
        /// matched in this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_Info));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAgreement = new System.Windows.Forms.Button();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.commonLicenseResponseBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.LicenseTabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.txtLoginUser = new System.Windows.Forms.TextBox();
            this.lblLoginUser = new System.Windows.Forms.Label();
            this.txtEnvironmentData = new System.Windows.Forms.TextBox();
            this.lblEnvironmentData = new System.Windows.Forms.Label();
            this.txtSession = new System.Windows.Forms.TextBox();
            this.lblCurrentSession = new System.Windows.Forms.Label();
            this.txtCreationDate = new System.Windows.Forms.TextBox();
            this.lblCreationDate = new System.Windows.Forms.Label();
            this.txtProductVersion = new System.Windows.Forms.TextBox();
            this.lblProductVersion = new System.Windows.Forms.Label();
            this.txtExpirationDate = new System.Windows.Forms.TextBox();
            this.lblExpirationDate = new System.Windows.Forms.Label();
            this.txtProductName = new System.Windows.Forms.TextBox();
            this.lblProductName = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lvModules = new System.Windows.Forms.ListView();
            this.lvColName = new System.Windows.Forms.ColumnHeader();
            this.lvColDate = new System.Windows.Forms.ColumnHeader();
            this.lblModules = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btn_Revoke = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.commonLicenseResponseBindingSource)).BeginInit();
            this.LicenseTabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(399, 489);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(59, 20);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "Chiudi";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAgreement
            // 
            this.btnAgreement.Location = new System.Drawing.Point(8, 489);
            this.btnAgreement.Name = "btnAgreement";
            this.btnAgreement.Size = new System.Drawing.Size(190, 20);
            this.btnAgreement.TabIndex = 19;
            this.btnAgreement.Text = "Contratto di Licenza";
            this.btnAgreement.UseVisualStyleBackColor = true;
            this.btnAgreement.Click += new System.EventHandler(this.AgreementButton_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Location = new System.Drawing.Point(208, 489);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(75, 20);
            this.btnSaveAs.TabIndex = 20;
            this.btnSaveAs.Text = "Salva...";
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.SaveASButton_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "Text file|*.txt";
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // commonLicenseResponseBindingSource
            // 
            this.commonLicenseResponseBindingSource.DataSource = typeof(LicenseCheckerCommon.CommonClasses.LicenseResponse);
            // 
            // LicenseTabControl
            // 
            this.LicenseTabControl.Controls.Add(this.tabPage1);
            this.LicenseTabControl.Controls.Add(this.tabPage2);
            this.LicenseTabControl.Location = new System.Drawing.Point(208, 16);
            this.LicenseTabControl.Name = "LicenseTabControl";
            this.LicenseTabControl.SelectedIndex = 0;
            this.LicenseTabControl.Size = new System.Drawing.Size(250, 467);
            this.LicenseTabControl.TabIndex = 23;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Window;
            this.tabPage1.Controls.Add(this.txtLoginUser);
            this.tabPage1.Controls.Add(this.lblLoginUser);
            this.tabPage1.Controls.Add(this.txtEnvironmentData);
            this.tabPage1.Controls.Add(this.lblEnvironmentData);
            this.tabPage1.Controls.Add(this.txtSession);
            this.tabPage1.Controls.Add(this.lblCurrentSession);
            this.tabPage1.Controls.Add(this.txtCreationDate);
            this.tabPage1.Controls.Add(this.lblCreationDate);
            this.tabPage1.Controls.Add(this.txtProductVersion);
            this.tabPage1.Controls.Add(this.lblProductVersion);
            this.tabPage1.Controls.Add(this.txtExpirationDate);
            this.tabPage1.Controls.Add(this.lblExpirationDate);
            this.tabPage1.Controls.Add(this.txtProductName);
            this.tabPage1.Controls.Add(this.lblProductName);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(242, 441);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Dati generali";
            // 
            // txtLoginUser
            // 
            this.txtLoginUser.BackColor = System.Drawing.SystemColors.Window;
            this.txtLoginUser.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLoginUser.Location = new System.Drawing.Point(10, 149);
            this.txtLoginUser.Name = "txtLoginUser";
            this.txtLoginUser.ReadOnly = true;
            this.txtLoginUser.Size = new System.Drawing.Size(139, 13);
            this.txtLoginUser.TabIndex = 37;
            // 
            // lblLoginUser
            // 
            this.lblLoginUser.AutoSize = true;
            this.lblLoginUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoginUser.Location = new System.Drawing.Point(7, 134);
            this.lblLoginUser.Name = "lblLoginUser";
            this.lblLoginUser.Size = new System.Drawing.Size(45, 13);
            this.lblLoginUser.TabIndex = 36;
            this.lblLoginUser.Text = "Utente";
            // 
            // txtEnvironmentData
            // 
            this.txtEnvironmentData.BackColor = System.Drawing.SystemColors.Window;
            this.txtEnvironmentData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtEnvironmentData.Location = new System.Drawing.Point(10, 268);
            this.txtEnvironmentData.Multiline = true;
            this.txtEnvironmentData.Name = "txtEnvironmentData";
            this.txtEnvironmentData.ReadOnly = true;
            this.txtEnvironmentData.Size = new System.Drawing.Size(226, 170);
            this.txtEnvironmentData.TabIndex = 35;
            // 
            // lblEnvironmentData
            // 
            this.lblEnvironmentData.AutoSize = true;
            this.lblEnvironmentData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEnvironmentData.Location = new System.Drawing.Point(7, 251);
            this.lblEnvironmentData.Name = "lblEnvironmentData";
            this.lblEnvironmentData.Size = new System.Drawing.Size(71, 13);
            this.lblEnvironmentData.TabIndex = 34;
            this.lblEnvironmentData.Text = "Piattaforma";
            // 
            // txtSession
            // 
            this.txtSession.BackColor = System.Drawing.SystemColors.Window;
            this.txtSession.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSession.Location = new System.Drawing.Point(11, 112);
            this.txtSession.Name = "txtSession";
            this.txtSession.ReadOnly = true;
            this.txtSession.Size = new System.Drawing.Size(225, 13);
            this.txtSession.TabIndex = 32;
            // 
            // lblCurrentSession
            // 
            this.lblCurrentSession.AutoSize = true;
            this.lblCurrentSession.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentSession.Location = new System.Drawing.Point(7, 96);
            this.lblCurrentSession.Name = "lblCurrentSession";
            this.lblCurrentSession.Size = new System.Drawing.Size(113, 13);
            this.lblCurrentSession.TabIndex = 31;
            this.lblCurrentSession.Text = "Licenze impegnate";
            // 
            // txtCreationDate
            // 
            this.txtCreationDate.BackColor = System.Drawing.SystemColors.Window;
            this.txtCreationDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCreationDate.Location = new System.Drawing.Point(10, 188);
            this.txtCreationDate.Name = "txtCreationDate";
            this.txtCreationDate.ReadOnly = true;
            this.txtCreationDate.Size = new System.Drawing.Size(139, 13);
            this.txtCreationDate.TabIndex = 30;
            // 
            // lblCreationDate
            // 
            this.lblCreationDate.AutoSize = true;
            this.lblCreationDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCreationDate.Location = new System.Drawing.Point(7, 172);
            this.lblCreationDate.Name = "lblCreationDate";
            this.lblCreationDate.Size = new System.Drawing.Size(100, 13);
            this.lblCreationDate.TabIndex = 29;
            this.lblCreationDate.Text = "Data attivazione";
            // 
            // txtProductVersion
            // 
            this.txtProductVersion.BackColor = System.Drawing.SystemColors.Window;
            this.txtProductVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtProductVersion.Location = new System.Drawing.Point(9, 72);
            this.txtProductVersion.Name = "txtProductVersion";
            this.txtProductVersion.ReadOnly = true;
            this.txtProductVersion.Size = new System.Drawing.Size(139, 13);
            this.txtProductVersion.TabIndex = 26;
            // 
            // lblProductVersion
            // 
            this.lblProductVersion.AutoSize = true;
            this.lblProductVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductVersion.Location = new System.Drawing.Point(6, 57);
            this.lblProductVersion.Name = "lblProductVersion";
            this.lblProductVersion.Size = new System.Drawing.Size(56, 13);
            this.lblProductVersion.TabIndex = 25;
            this.lblProductVersion.Text = "Versione";
            // 
            // txtExpirationDate
            // 
            this.txtExpirationDate.BackColor = System.Drawing.SystemColors.Window;
            this.txtExpirationDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtExpirationDate.Location = new System.Drawing.Point(10, 226);
            this.txtExpirationDate.Name = "txtExpirationDate";
            this.txtExpirationDate.ReadOnly = true;
            this.txtExpirationDate.Size = new System.Drawing.Size(139, 13);
            this.txtExpirationDate.TabIndex = 24;
            // 
            // lblExpirationDate
            // 
            this.lblExpirationDate.AutoSize = true;
            this.lblExpirationDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExpirationDate.Location = new System.Drawing.Point(7, 210);
            this.lblExpirationDate.Name = "lblExpirationDate";
            this.lblExpirationDate.Size = new System.Drawing.Size(92, 13);
            this.lblExpirationDate.TabIndex = 23;
            this.lblExpirationDate.Text = "Data scadenza";
            // 
            // txtProductName
            // 
            this.txtProductName.BackColor = System.Drawing.SystemColors.Window;
            this.txtProductName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtProductName.Location = new System.Drawing.Point(9, 32);
            this.txtProductName.Name = "txtProductName";
            this.txtProductName.ReadOnly = true;
            this.txtProductName.Size = new System.Drawing.Size(139, 13);
            this.txtProductName.TabIndex = 4;
            // 
            // lblProductName
            // 
            this.lblProductName.AutoSize = true;
            this.lblProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductName.Location = new System.Drawing.Point(6, 15);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(55, 13);
            this.lblProductName.TabIndex = 3;
            this.lblProductName.Text = "Prodotto";
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Window;
            this.tabPage2.Controls.Add(this.lvModules);
            this.tabPage2.Controls.Add(this.lblModules);
            this.tabPage2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(242, 441);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Moduli";
            // 
            // lvModules
            // 
            this.lvModules.AllowColumnReorder = true;
            this.lvModules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lvColName,
            this.lvColDate});
            this.lvModules.Location = new System.Drawing.Point(6, 20);
            this.lvModules.MultiSelect = false;
            this.lvModules.Name = "lvModules";
            this.lvModules.Size = new System.Drawing.Size(226, 415);
            this.lvModules.TabIndex = 18;
            this.lvModules.UseCompatibleStateImageBehavior = false;
            this.lvModules.View = System.Windows.Forms.View.Details;
            // 
            // lvColName
            // 
            this.lvColName.Text = "Nome";
            this.lvColName.Width = 151;
            // 
            // lvColDate
            // 
            this.lvColDate.Text = "Scadenza";
            this.lvColDate.Width = 71;
            // 
            // lblModules
            // 
            this.lblModules.AutoSize = true;
            this.lblModules.Location = new System.Drawing.Point(3, 4);
            this.lblModules.Name = "lblModules";
            this.lblModules.Size = new System.Drawing.Size(73, 13);
            this.lblModules.TabIndex = 17;
            this.lblModules.Text = "Moduli abilitati";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(Properties.Resources.SideBanner));
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(Properties.Resources.SideBanner));
            this.pictureBox1.Location = new System.Drawing.Point(8, 16);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(190, 467);
            this.pictureBox1.TabIndex = 24;
            this.pictureBox1.TabStop = false;
            // 
            // btn_Revoke
            // 
            this.btn_Revoke.Location = new System.Drawing.Point(289, 489);
            this.btn_Revoke.Name = "btn_Revoke";
            this.btn_Revoke.Size = new System.Drawing.Size(104, 20);
            this.btn_Revoke.TabIndex = 25;
            this.btn_Revoke.Text = "Rilascio licenza";
            this.btn_Revoke.UseVisualStyleBackColor = true;
            this.btn_Revoke.Click += new System.EventHandler(this.btn_Revoke_Click);
            // 
            // frm_Info
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(471, 520);
            this.Controls.Add(this.btn_Revoke);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.LicenseTabControl);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.btnAgreement);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_Info";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Dettaglio licenza";
            ((System.ComponentModel.ISupportInitialize)(this.commonLicenseResponseBindingSource)).EndInit();
            this.LicenseTabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

/*
 * Runs the license login for a product and decides whether the program may go on. The constructor
 * does the whole job: it fills a Common with the product data and tries an automatic login. It
 * shows this form as a modal dialog only when that attempt fails, and it exits the application if
 * login still has not succeeded after the dialog closes. The dialog offers two modes on stacked
 * panels, typed credentials or an imported license file. Both paths finish by closing the form,
 * and the constructor then reads lcCommon.loginOk.
 */
namespace LicenseCheckerClientNET
{
    using System;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    using LicenseCheckerCommon;
    using Properties;

    public partial class frm_Login : Form
    {
        /// <summary>
        /// Created once in the constructor from m_Common, so both share the same product data.
        /// </summary>
        private Utils m_Utils;
        private Common m_Common;

        /// <summary>
        /// Lets the caller read the login state and product data after the constructor has
        /// returned.
        /// </summary>
        public Common lcCommon
        {
            get { return m_Common; }
        }

        public Utils lcUtils
        {
            get { return m_Utils; }
        }

        public frm_Login(string productName, string productVersion, string environmentData, bool productWithReleases)
        {
            InitializeComponent();
            m_Common = new Common();
            m_Common.Revoked = false;
            m_Common.ProductName = productName;
            m_Common.ProductVersion = productVersion;
            m_Common.EnvironmentData = environmentData;
            m_Common.ProductWithReleases = productWithReleases;
            // Built after the product fields are set, so Utils is given a fully populated Common.
            m_Utils = new Utils(m_Common);
            // Shown read-only in file mode so the user can copy or mail it when asking for a
            // license file.
            txt_Identificativo.Text = m_Common.RU.GetMachineGuidString();
            labelVersion.Text = $"Versione: {productVersion}";
            new ToolTip().SetToolTip(txt_Identificativo, txt_Identificativo.Text);
            new ToolTip().SetToolTip(img_Copy, "Copia negli appunti");
            new ToolTip().SetToolTip(img_FileOpen, "Seleziona file di licenza");
            new ToolTip().SetToolTip(img_Mail, "Invia tramite email");

            // Both panels share the same location and size, so this decides which one is visible
            // before the first display.
            RefreshMode();

            // AutoLogin's result is stored first so it runs exactly once, even when
            // ControlloMultiUtente is false.
            bool AutoLogin_Response = m_Common.AutoLogin();
            // For a multi-user license, failures are only reported. The constructor returns
            // without showing the dialog and without exiting, so the caller must check loginOk.
            if (m_Common.ControlloMultiUtente() && AutoLogin_Response)
            {
                if (!m_Common.Online)
                {
                    MessageBox.Show("Tipologia licenza 'Multiutente'.\nE' necessario essere on-line per proseguire.", "Gestione licenza internet", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    m_Common.loginOk = false;
                    return;
                }

                if (!m_Common.loginOk)
                {
                    //recupero il messaggio dentro a risposta licenza
                    string message = m_Common.LicenseResponse.messaggio;
                    // If the license has expired, it is revoked and the user is told to restart,
                    // so the next start goes through a fresh login.
                    if (m_Common.ConvertExpirationDate() < DateTime.Now)
                    {
                        message += "\nRiavviare l'applicazione per eseguire un nuovo login...";
                        m_Common.RevokeLicense(false);
                    }
                    MessageBox.Show(message, "Gestione licenza internet", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    m_Common.loginOk = false;
                    return;
                }
            }

            if (AutoLogin_Response == false || m_Common.loginOk == false)
            {
                CenterToScreen();
                // Blocks until a login method or Cancel closes the form. Load closes it at once if
                // loginOk is already true.
                ShowDialog();

                if (m_Common.loginOk == false)
                {
                    // Reached after Cancel or after any failed attempt that closed the form.
                    Application.Exit();
                }
            }
        }

        private void RefreshMode()
        {
            // rb_DaFile's CheckedChanged fires both when it is checked and when it is unchecked,
            // so a single handler covers switching in either direction.
            if (rb_Credenziali.Checked)
            {
                pnl_Credenziali.BringToFront();
            }
            else
            {
                pnl_DaFile.BringToFront();
            }
        }
        private void btn_Login_Click(object sender, EventArgs e)
        {
            //caso getione login tramite username e passoword
            if (rb_Credenziali.Checked)
            {
                loginConCredenziali();
            }
            //caso gestione login da file licenza
            else
            {
                loginDaFile();
            }
        }
        private void loginConCredenziali()
        {
            try
            {
                // The stored license file is removed before validating input. Even a blank
                // submission drops any previous file-based license.
                RegistryUtil ru = lcCommon.RU;
                if (System.IO.File.Exists(ru.CommonAppDataFilePath))
                {
                    System.IO.File.Delete(ru.CommonAppDataFilePath);
                }
                if (string.IsNullOrEmpty(txt_Username.Text) || string.IsNullOrEmpty(txt_Password.Text))
                {
                    MessageBox.Show("Inserire username e password per procedere.", "Attenzione!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                Esito r = lcCommon.Login(txt_Username.Text, txt_Password.Text);

                // Message priority: a communication error first, then a generic support message
                // when the server sent no text, otherwise the server's own message.
                if (!lcCommon.loginOk)
                {
                    if (r.esitoLC == EsitoLC.Errore)
                    {
                        MessageBox.Show(Resources.ErrorCheckOnlineLicense, lcCommon.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (string.IsNullOrEmpty(r.messaggio))
                    {
                        MessageBox.Show(Resources.ErrorLoginContactHelp, lcCommon.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show(r.messaggio, lcCommon.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                // The form closes after any completed attempt, successful or not. A failure then
                // leads to Application.Exit in the constructor.
                Close();
            }
            catch (Exception ex)
            {
                // On an exception the form stays open so the user can retry.
                lcCommon.Log_Error("loginConCredenziali", ex.Message);
                MessageBox.Show(Resources.ErrorLoginContactHelp, lcCommon.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void loginDaFile()
        {
            if (txt_FileName.Text == string.Empty)
            {
                MessageBox.Show("Selezionare un file di licenza per procedere.", "Attenzione!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            RegistryUtil ru = lcCommon.RU;
            try
            {
                // The entry under "MG" is read from the chosen file, decrypted and deserialized to
                // a string, then checked with CheckMACInterface. A mismatch rejects the file
                // before anything is copied.
                string textFileLicense = ru.DecryptText(ru.GetFromLCFile(txt_FileName.Text, "MG"));
                string macInterfaceFromFileLicense = ru.Deserialize<string>(textFileLicense);
                bool isMacWellDeserialized = ru.CheckMACInterface(macInterfaceFromFileLicense);

                if (!isMacWellDeserialized)
                {
                    MessageBox.Show(Resources.ErrorImportFileLicense, lcCommon.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!System.IO.Directory.Exists(lcCommon.RU.CommonAppDataPath))
                {
                    System.IO.Directory.CreateDirectory(ru.CommonAppDataPath);
                }
                // The selected file overwrites the stored copy so that the next AutoLogin picks it
                // up.
                System.IO.File.Copy(txt_FileName.Text, ru.CommonAppDataFilePath, true);

                // If the copied file does not produce a valid login, it is deleted so it is not
                // retried on the next start.
                if (lcCommon.AutoLogin() == false || lcCommon.loginOk == false)
                {
                    MessageBox.Show("Impossibile procedere all'abilitazione della licenza.Contattare il supporto. (1)", lcCommon.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    System.IO.File.Delete(ru.CommonAppDataFilePath);
                }
                Close();
            }
            catch (Exception ex)
            {
                lcCommon.Log_Error("loginDaFile", ex.Message);
                MessageBox.Show("Impossibile procedere all'abilitazione della licenza.Contattare il supporto. (2)", lcCommon.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                System.IO.File.Delete(ru.CommonAppDataFilePath);
            }
        }

        private void pcbViewPsw_Click(object sender, EventArgs e)
        {
            // Toggles masking: '*' hides the characters, and '\0' shows the plain text. The icon
            // always shows the opposite action.
            if (txt_Password.PasswordChar == '*')
            {
                pcbViewPsw.Image = Properties.Resources.Icon_HidePassword;
                txt_Password.PasswordChar = '\0';
            }
            else
            {
                pcbViewPsw.Image = Properties.Resources.Icon_ShowPassword;
                txt_Password.PasswordChar = '*';
            }
        }

        private void frm_Login_Load(object sender, EventArgs e)
        {
            // Covers the case where ShowDialog is reached with loginOk already true, for example
            // when AutoLogin returned false but set loginOk. The dialog closes before the user
            // sees it.
            if (m_Common.loginOk)
            {
                Close();
            }
        }


        public void CenterWindow()
        {
            CenterToScreen();
        }

        /// <summary>
        /// Fires only when a file is confirmed. Cancelling the dialog leaves the previous path in
        /// place.
        /// </summary>
        private void fo_Licenza_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            txt_FileName.Text = fo_Licenza.FileName;
            new ToolTip().SetToolTip(txt_FileName, txt_FileName.Text);
        }

        private void rb_DaFile_CheckedChanged(object sender, EventArgs e)
        {
            RefreshMode();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void img_Copy_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(txt_Identificativo.Text);

            MessageBox.Show("Testo copiato negli appunti", "Testo copiato");
        }

        private void img_FileOpen_Click(object sender, EventArgs e)
        {
            fo_Licenza.ShowDialog();
        }

        private void txt_Password_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the password box triggers Login directly. Handled stops the text box from
            // processing the keystroke any further.
            if (e.KeyChar == '\r')
            {
                btn_Login.PerformClick();
                e.Handled = true;
                return;
            }
        }

        protected void frm_Login_Shown(object sender, EventArgs e)
        {
            // Done on Shown rather than Load, because focus cannot be set before the form is
            // visible.
            txt_Username.Focus();
        }

        private void img_Mail_Click(object sender, EventArgs e)
        {
            // Builds a mailto URI with the product name, version and device identifier in the
            // body. %0D%0A encodes line breaks.
            StringBuilder message = new StringBuilder();
            message.AppendLine($"mailto:licenses@vendor.example?subject=Gestione Licenza - Comunicazione ID Dispositivo");
            message.AppendLine("&body=Buongiorno.%0D%0A");
            message.Append($"Il codice del dispositivo relativo alla licenza del prodotto {lcCommon.ProductName}({lcCommon.ProductVersion}) che voglio attivare è il seguente:%0D%0A{txt_Identificativo.Text}");
            // Spaces are encoded as %20 for the URI. UseShellExecute lets the system's default
            // mail handler open it.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(message.ToString().Replace(" ", "%20")) { UseShellExecute = true });
        }
    }
}

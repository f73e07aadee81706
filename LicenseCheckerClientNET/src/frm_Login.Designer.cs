namespace LicenseCheckerClientNET
{
    partial class frm_Login
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.fo_Licenza = new System.Windows.Forms.OpenFileDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.rb_Credenziali = new System.Windows.Forms.RadioButton();
            this.rb_DaFile = new System.Windows.Forms.RadioButton();
            this.pnl_Credenziali = new System.Windows.Forms.Panel();
            this.pcbViewPsw = new System.Windows.Forms.PictureBox();
            this.txt_Password = new System.Windows.Forms.TextBox();
            this.txt_Username = new System.Windows.Forms.TextBox();
            this.lbl_Password = new System.Windows.Forms.Label();
            this.lbl_Username = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Login = new System.Windows.Forms.Button();
            this.pnl_DaFile = new System.Windows.Forms.Panel();
            this.img_Mail = new System.Windows.Forms.PictureBox();
            this.img_FileOpen = new System.Windows.Forms.PictureBox();
            this.img_Copy = new System.Windows.Forms.PictureBox();
            this.txt_FileName = new System.Windows.Forms.TextBox();
            this.txt_Identificativo = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnl_Credenziali.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcbViewPsw)).BeginInit();
            this.pnl_DaFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_Mail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_FileOpen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_Copy)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::LicenseCheckerClientNET.Properties.Resources.pictureBox1_Image;
            this.pictureBox1.InitialImage = global::LicenseCheckerClientNET.Properties.Resources.pictureBox1_InitialImage;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(500, 179);
            this.pictureBox1.TabIndex = 32;
            this.pictureBox1.TabStop = false;
            // 
            // fo_Licenza
            // 
            this.fo_Licenza.Filter = "Licenses Files (.licx)|*.licx";
            this.fo_Licenza.FileOk += new System.ComponentModel.CancelEventHandler(this.fo_Licenza_FileOk);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(75, 190);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 20);
            this.label1.TabIndex = 37;
            this.label1.Text = "Modalità";
            // 
            // rb_Credenziali
            // 
            this.rb_Credenziali.AutoSize = true;
            this.rb_Credenziali.Checked = true;
            this.rb_Credenziali.Location = new System.Drawing.Point(177, 190);
            this.rb_Credenziali.Name = "rb_Credenziali";
            this.rb_Credenziali.Size = new System.Drawing.Size(76, 17);
            this.rb_Credenziali.TabIndex = 38;
            this.rb_Credenziali.TabStop = true;
            this.rb_Credenziali.Text = "Credenziali";
            this.rb_Credenziali.UseVisualStyleBackColor = true;
            // 
            // rb_DaFile
            // 
            this.rb_DaFile.AutoSize = true;
            this.rb_DaFile.Location = new System.Drawing.Point(264, 190);
            this.rb_DaFile.Name = "rb_DaFile";
            this.rb_DaFile.Size = new System.Drawing.Size(55, 17);
            this.rb_DaFile.TabIndex = 39;
            this.rb_DaFile.Text = "Da file";
            this.rb_DaFile.UseVisualStyleBackColor = true;
            this.rb_DaFile.CheckedChanged += new System.EventHandler(this.rb_DaFile_CheckedChanged);
            // 
            // pnl_Credenziali
            // 
            this.pnl_Credenziali.Controls.Add(this.pcbViewPsw);
            this.pnl_Credenziali.Controls.Add(this.txt_Password);
            this.pnl_Credenziali.Controls.Add(this.txt_Username);
            this.pnl_Credenziali.Controls.Add(this.lbl_Password);
            this.pnl_Credenziali.Controls.Add(this.lbl_Username);
            this.pnl_Credenziali.Location = new System.Drawing.Point(25, 208);
            this.pnl_Credenziali.Name = "pnl_Credenziali";
            this.pnl_Credenziali.Size = new System.Drawing.Size(429, 76);
            this.pnl_Credenziali.TabIndex = 40;
            // 
            // pcbViewPsw
            // 
            this.pcbViewPsw.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pcbViewPsw.Image = global::LicenseCheckerClientNET.Properties.Resources.Icon_ShowPassword;
            this.pcbViewPsw.InitialImage = global::LicenseCheckerClientNET.Properties.Resources.Icon_ShowPassword;
            this.pcbViewPsw.Location = new System.Drawing.Point(375, 47);
            this.pcbViewPsw.Name = "pcbViewPsw";
            this.pcbViewPsw.Size = new System.Drawing.Size(18, 18);
            this.pcbViewPsw.TabIndex = 42;
            this.pcbViewPsw.TabStop = false;
            this.pcbViewPsw.Click += new System.EventHandler(this.pcbViewPsw_Click);
            // 
            // txt_Password
            // 
            this.txt_Password.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.txt_Password.Location = new System.Drawing.Point(150, 46);
            this.txt_Password.Name = "txt_Password";
            this.txt_Password.PasswordChar = '*';
            this.txt_Password.Size = new System.Drawing.Size(245, 21);
            this.txt_Password.TabIndex = 39;
            this.txt_Password.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Password_KeyPress);
            // 
            // txt_Username
            // 
            this.txt_Username.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.txt_Username.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_Username.Location = new System.Drawing.Point(150, 11);
            this.txt_Username.Name = "txt_Username";
            this.txt_Username.Size = new System.Drawing.Size(245, 21);
            this.txt_Username.TabIndex = 38;
            // 
            // lbl_Password
            // 
            this.lbl_Password.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.lbl_Password.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_Password.Location = new System.Drawing.Point(50, 49);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Size = new System.Drawing.Size(94, 14);
            this.lbl_Password.TabIndex = 37;
            this.lbl_Password.Text = "Password";
            // 
            // lbl_Username
            // 
            this.lbl_Username.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.lbl_Username.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_Username.Location = new System.Drawing.Point(50, 14);
            this.lbl_Username.Name = "lbl_Username";
            this.lbl_Username.Size = new System.Drawing.Size(94, 20);
            this.lbl_Username.TabIndex = 36;
            this.lbl_Username.Text = "Username";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Cancel.Location = new System.Drawing.Point(369, 290);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(118, 38);
            this.btn_Cancel.TabIndex = 41;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Login
            // 
            this.btn_Login.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Login.Location = new System.Drawing.Point(245, 290);
            this.btn_Login.Name = "btn_Login";
            this.btn_Login.Size = new System.Drawing.Size(118, 38);
            this.btn_Login.TabIndex = 40;
            this.btn_Login.Text = "Login";
            this.btn_Login.UseVisualStyleBackColor = true;
            this.btn_Login.Click += new System.EventHandler(this.btn_Login_Click);
            // 
            // pnl_DaFile
            // 
            this.pnl_DaFile.Controls.Add(this.img_Mail);
            this.pnl_DaFile.Controls.Add(this.img_FileOpen);
            this.pnl_DaFile.Controls.Add(this.img_Copy);
            this.pnl_DaFile.Controls.Add(this.txt_FileName);
            this.pnl_DaFile.Controls.Add(this.txt_Identificativo);
            this.pnl_DaFile.Controls.Add(this.label2);
            this.pnl_DaFile.Controls.Add(this.label3);
            this.pnl_DaFile.Location = new System.Drawing.Point(25, 208);
            this.pnl_DaFile.Name = "pnl_DaFile";
            this.pnl_DaFile.Size = new System.Drawing.Size(429, 76);
            this.pnl_DaFile.TabIndex = 41;
            // 
            // img_Mail
            // 
            this.img_Mail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.img_Mail.Image = global::LicenseCheckerClientNET.Properties.Resources.faMail;
            this.img_Mail.Location = new System.Drawing.Point(401, 14);
            this.img_Mail.Name = "img_Mail";
            this.img_Mail.Size = new System.Drawing.Size(17, 17);
            this.img_Mail.TabIndex = 44;
            this.img_Mail.TabStop = false;
            this.img_Mail.Click += new System.EventHandler(this.img_Mail_Click);
            // 
            // img_FileOpen
            // 
            this.img_FileOpen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.img_FileOpen.Image = global::LicenseCheckerClientNET.Properties.Resources.faOpen;
            this.img_FileOpen.Location = new System.Drawing.Point(378, 49);
            this.img_FileOpen.Name = "img_FileOpen";
            this.img_FileOpen.Size = new System.Drawing.Size(17, 17);
            this.img_FileOpen.TabIndex = 43;
            this.img_FileOpen.TabStop = false;
            this.img_FileOpen.Click += new System.EventHandler(this.img_FileOpen_Click);
            // 
            // img_Copy
            // 
            this.img_Copy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.img_Copy.Image = global::LicenseCheckerClientNET.Properties.Resources.faCopy;
            this.img_Copy.Location = new System.Drawing.Point(378, 14);
            this.img_Copy.Name = "img_Copy";
            this.img_Copy.Size = new System.Drawing.Size(17, 17);
            this.img_Copy.TabIndex = 42;
            this.img_Copy.TabStop = false;
            this.img_Copy.Click += new System.EventHandler(this.img_Copy_Click);
            // 
            // txt_FileName
            // 
            this.txt_FileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.txt_FileName.Location = new System.Drawing.Point(150, 46);
            this.txt_FileName.Name = "txt_FileName";
            this.txt_FileName.ReadOnly = true;
            this.txt_FileName.Size = new System.Drawing.Size(222, 21);
            this.txt_FileName.TabIndex = 39;
            // 
            // txt_Identificativo
            // 
            this.txt_Identificativo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.txt_Identificativo.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_Identificativo.Location = new System.Drawing.Point(150, 11);
            this.txt_Identificativo.Name = "txt_Identificativo";
            this.txt_Identificativo.ReadOnly = true;
            this.txt_Identificativo.Size = new System.Drawing.Size(222, 21);
            this.txt_Identificativo.TabIndex = 38;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(50, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 14);
            this.label2.TabIndex = 37;
            this.label2.Text = "Seleziona File";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(50, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(94, 20);
            this.label3.TabIndex = 36;
            this.label3.Text = "Identificativo";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(4, 333);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(400, 14);
            this.label4.TabIndex = 42;
            this.label4.Text = "Attenzione ai due panel sovrapposti per \"credenziali\" e \"da file\" !!!";
            this.label4.Visible = false;
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new System.Drawing.Point(75, 303);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(100, 14);
            this.labelVersion.TabIndex = 43;
            this.labelVersion.Text = "Versione";
            // 
            // frm_Login
            // 
            this.AcceptButton = this.btn_Login;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(499, 350);
            this.Controls.Add(this.pnl_DaFile);
            this.Controls.Add(this.pnl_Credenziali);
            this.Controls.Add(this.rb_DaFile);
            this.Controls.Add(this.rb_Credenziali);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btn_Login);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::LicenseCheckerClientNET.Properties.Resources.LicenseChecker;
            this.MaximizeBox = false;
            this.Name = "frm_Login";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Login";
            this.Load += new System.EventHandler(this.frm_Login_Load);
            this.Shown += new System.EventHandler(this.frm_Login_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnl_Credenziali.ResumeLayout(false);
            this.pnl_Credenziali.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcbViewPsw)).EndInit();
            this.pnl_DaFile.ResumeLayout(false);
            this.pnl_DaFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_Mail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_FileOpen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.img_Copy)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.OpenFileDialog fo_Licenza;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rb_Credenziali;
        private System.Windows.Forms.RadioButton rb_DaFile;
        private System.Windows.Forms.Panel pnl_Credenziali;
        private System.Windows.Forms.PictureBox pcbViewPsw;
        private System.Windows.Forms.TextBox txt_Password;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Login;
        private System.Windows.Forms.TextBox txt_Username;
        private System.Windows.Forms.Label lbl_Password;
        private System.Windows.Forms.Label lbl_Username;
        private System.Windows.Forms.Panel pnl_DaFile;
        private System.Windows.Forms.TextBox txt_FileName;
        private System.Windows.Forms.TextBox txt_Identificativo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.PictureBox img_FileOpen;
        private System.Windows.Forms.PictureBox img_Copy;
        private System.Windows.Forms.PictureBox img_Mail;
    }
}

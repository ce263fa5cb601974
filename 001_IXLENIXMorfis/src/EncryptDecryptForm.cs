/*
 * A dialog that encrypts or decrypts one file chosen by typing, browsing or dragging it onto the
 * path box. Encrypting writes a .dat file beside the source for the recipient held in settings,
 * then passes it on to have a hash added to its name. Decrypting copies the typed password into a
 * SecureString and has a GnuPgWrapper write a .zip file beside the source. Pressing OK closes the
 * dialog on every branch, including after the missing-file message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security;
using System.Windows.Forms;
using IXLENIX.Morfis.Bll;
using IXLENIX.Morfis.Properties;

namespace IXLENIX.Morfis
{
    public class EncryptDecryptForm : Form
    {
        private IContainer components;
        private RadioButton EncryptRadioButton;
        private RadioButton DecryptRadioButton;
        private TextBox FilePathTextBox;
        private Button OpenButton;
        private TextBox PasswordTextBox;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button CloseButton;
        private Button OkButton;


        public EncryptDecryptForm()
        {
            InitializeComponent();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ConfigControls();
        }

        /// <summary>
        /// Encryption takes no password here, so choosing Encrypt clears and locks the password
        /// box; Decrypt unlocks it.
        /// </summary>
        private void ConfigControls()
        {
            if(EncryptRadioButton.Checked)
            {
                if(!string.IsNullOrWhiteSpace(PasswordTextBox.Text))
                {
                    PasswordTextBox.Text = string.Empty;
                }
                PasswordTextBox.Enabled = false;
            }
            else
            {
                PasswordTextBox.Enabled = true;
            }
        }

        private void EncryptFile(string filePath)
        {
            // Keeps the source's folder and base name and swaps the extension, so C:\in\report.zip
            // becomes C:\in\report.dat.
            var outputFile = Path.GetDirectoryName(filePath) + @"\"
                + Path.GetFileNameWithoutExtension(filePath)
                + ".dat";
            ProcesarAnexos.EncryptFile(filePath, outputFile, Settings.Default.SisbanfMail);
            // Runs only after EncryptFile has written the output, because it works on that file's
            // name.
            ProcesarAnexos.AddHashToFileName(outputFile);
        }

        private void DecryptFile(string filePath, SecureString passphrase)
        {
            var gpgW = new GnuPgWrapper();
            // Same naming rule as encryption, so C:\in\report.dat becomes C:\in\report.zip.
            var outputFile = Path.GetDirectoryName(filePath) + @"\"
                + Path.GetFileNameWithoutExtension(filePath)
                + ".zip";
            // The finally disposes the wrapper even when decryption throws; the exception still
            // reaches OkButton_Click, which does not catch it.
            try
            {
                gpgW.DecryptFile(filePath, outputFile, passphrase);
            }
            finally
            {
                gpgW.Dispose();
            }
        }

        private void EncryptDecryptForm_Load(object sender, EventArgs e)
        {
            Icon = Icon.FromHandle(Resources.tool_add.GetHicon());
            // The designer checks Decrypt by default, and setting that does not raise the handler,
            // so this call sets the password box's starting state.
            ConfigControls();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // File.Exists is also false for an empty box, so an untouched path shows this message,
            // and the dialog then closes without processing.
            if(!File.Exists(FilePathTextBox.Text))
            {
                MainForm.ShowMessageBox(
                    "La ruta del archivo no existe.",
                    "Encriptar",
                    MessageBoxIcon.Hand,
                    MessageBoxButtons.OK
                );
            }
            else if (EncryptRadioButton.Checked)
            {
                EncryptFile(FilePathTextBox.Text);
            }
            else
            {
                // Copies the password one character at a time; an empty box gives an empty
                // SecureString.
                var passphrase = new SecureString();
                var s = PasswordTextBox.Text;
                for (var i = 0; i < s.Length; i++)
                {
                    passphrase.AppendChar(s[i]);
                }
                DecryptFile(FilePathTextBox.Text, passphrase);
            }
            Close();
        }

        private void OpenButton_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                Filter = "Morfis Files (.dat, .zip) |*.dat; *.zip",
                FilterIndex = 1,
                Title = "MORFIS - Agregar Archivo",
            };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                FilePathTextBox.Text = openFileDialog.FileName;
            }
            // The dialog is disposed whether or not a file was picked.
            openFileDialog.Dispose();
            openFileDialog = null;
        }

        private void FilePathTextBox_DragDrop(object sender, DragEventArgs e)
        {
            // GetData gives null when the data is not a string array, and only the first dropped
            // path is kept.
            var files = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            if (files != null && files.Length > 0)
            {
                FilePathTextBox.Text = files[0];
            }
        }

        private void FilePathTextBox_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect, which lets the DragDrop handler fire; other
            // data is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            EncryptRadioButton = new RadioButton();
            DecryptRadioButton = new RadioButton();
            FilePathTextBox = new TextBox();
            OpenButton = new Button();
            PasswordTextBox = new TextBox();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            CloseButton = new Button();
            OkButton = new Button();
            SuspendLayout();
            // 
            // EncryptRadioButton
            // 
            EncryptRadioButton.AutoSize = true;
            EncryptRadioButton.Location = new Point(87, 14);
            EncryptRadioButton.Name = "EncryptRadioButton";
            EncryptRadioButton.Size = new Size(67, 17);
            EncryptRadioButton.TabIndex = 0;
            EncryptRadioButton.Text = "Encriptar";
            EncryptRadioButton.UseVisualStyleBackColor = true;
            EncryptRadioButton.CheckedChanged += new EventHandler(RadioButton_CheckedChanged);
            // 
            // DecryptRadioButton
            // 
            DecryptRadioButton.AutoSize = true;
            DecryptRadioButton.Checked = true;
            DecryptRadioButton.Location = new Point(160, 14);
            DecryptRadioButton.Name = "DecryptRadioButton";
            DecryptRadioButton.Size = new Size(85, 17);
            DecryptRadioButton.TabIndex = 1;
            DecryptRadioButton.TabStop = true;
            DecryptRadioButton.Text = "Desencriptar";
            DecryptRadioButton.UseVisualStyleBackColor = true;
            DecryptRadioButton.CheckedChanged += new EventHandler(RadioButton_CheckedChanged);
            // 
            // FilePathTextBox
            // 
            FilePathTextBox.AllowDrop = true;
            FilePathTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            FilePathTextBox.Location = new Point(12, 59);
            FilePathTextBox.Name = "FilePathTextBox";
            FilePathTextBox.Size = new Size(273, 20);
            FilePathTextBox.TabIndex = 2;
            FilePathTextBox.DragDrop += new DragEventHandler(FilePathTextBox_DragDrop);
            FilePathTextBox.DragEnter += new DragEventHandler(FilePathTextBox_DragEnter);
            // 
            // OpenButton
            // 
            OpenButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            OpenButton.Location = new Point(291, 56);
            OpenButton.Name = "OpenButton";
            OpenButton.Size = new Size(34, 23);
            OpenButton.TabIndex = 3;
            OpenButton.Text = "...";
            OpenButton.UseVisualStyleBackColor = true;
            OpenButton.Click += new EventHandler(OpenButton_Click);
            // 
            // PasswordTextBox
            // 
            PasswordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            PasswordTextBox.Location = new Point(12, 112);
            PasswordTextBox.Name = "PasswordTextBox";
            PasswordTextBox.Size = new Size(273, 20);
            PasswordTextBox.TabIndex = 4;
            PasswordTextBox.UseSystemPasswordChar = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 16);
            label1.Name = "label1";
            label1.Size = new Size(59, 13);
            label1.TabIndex = 5;
            label1.Text = "Operación:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(12, 43);
            label2.Name = "label2";
            label2.Size = new Size(43, 13);
            label2.TabIndex = 6;
            label2.Text = "Archivo";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(12, 96);
            label3.Name = "label3";
            label3.Size = new Size(61, 13);
            label3.TabIndex = 7;
            label3.Text = "Contraseña";
            // 
            // CloseButton
            // 
            CloseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            CloseButton.DialogResult = DialogResult.Cancel;
            CloseButton.Location = new Point(250, 151);
            CloseButton.Name = "CloseButton";
            CloseButton.Size = new Size(75, 23);
            CloseButton.TabIndex = 8;
            CloseButton.Text = "Cancelar";
            CloseButton.UseVisualStyleBackColor = true;
            CloseButton.Click += new EventHandler(CancelButton_Click);
            // 
            // OkButton
            // 
            OkButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            OkButton.Location = new Point(169, 151);
            OkButton.Name = "OkButton";
            OkButton.Size = new Size(75, 23);
            OkButton.TabIndex = 9;
            OkButton.Text = "Proceder";
            OkButton.UseVisualStyleBackColor = true;
            OkButton.Click += new EventHandler(OkButton_Click);
            // 
            // EncryptDecryptForm
            // 
            AcceptButton = OkButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = CloseButton;
            ClientSize = new Size(337, 186);
            Controls.Add(OkButton);
            Controls.Add(CloseButton);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(PasswordTextBox);
            Controls.Add(OpenButton);
            Controls.Add(FilePathTextBox);
            Controls.Add(DecryptRadioButton);
            Controls.Add(EncryptRadioButton);
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EncryptDecryptForm";
            Text = "Encriptar/Desencriptar";
            Load += new EventHandler(EncryptDecryptForm_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

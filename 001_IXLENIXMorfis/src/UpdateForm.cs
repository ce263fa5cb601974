/*
 * A dialog that asks for a user name and password and runs an update into the per-user roaming
 * AppData folder through MorfisUpdateService. It closes only when the update returns without
 * error. When the service throws InvalidOperationException or UpdateServiceException, the error is
 * logged through MainForm and a message is shown, and the dialog stays open for another try. Each
 * OK press creates a new service and disposes it afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IXLENIX.Morfis.Bll.Services;
using IXLENIX.Morfis.Properties;

namespace IXLENIX.Morfis
{
    public class UpdateForm : Form
    {
        private IContainer components;
        private TextBox UserNameTextBox;
        private TextBox PasswordTextBox;
        private Label label2;
        private Label label3;
        private Button CloseButton;
        private Button OkButton;

        public UpdateForm()
        {
            InitializeComponent();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only input is rejected, and the early return leaves the dialog
            // open.
            if (string.IsNullOrWhiteSpace(UserNameTextBox.Text) || string.IsNullOrWhiteSpace(PasswordTextBox.Text))
            {
                MainForm.ShowMessageBox(
                    "Debe espeficar un nombre de usuario y una contraseña",
                    "Actualizar",
                    MessageBoxIcon.Hand,
                    MessageBoxButtons.OK
                );
                return;
            }
            // The update target is the schema folder that the main window reads, the roaming
            // AppData folder plus IXLENIX\MORFIS2, for example ...\AppData\Roaming\IXLENIX\MORFIS2.
            var updatePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                + @"\IXLENIX\MORFIS2";
            // A new service is made for each press; the finally disposes it on success, on a
            // handled error and on any other exception.
            var updateService = new MorfisUpdateService();
            try
            {
                updateService.UpdateMorfis(updatePath, UserNameTextBox.Text, PasswordTextBox.Text);
                Close();
            }
            catch (InvalidOperationException ex)
            {
                MainForm.WriteException(ex);
                // InvalidOperationException gets a fixed message that points to the service
                // settings, while UpdateServiceException shows the service's own message text.
                MainForm.ShowMessageBox(
                    "Falló la actualización. Revise la configuración del servicio.",
                    "Actualizar",
                    MessageBoxIcon.Hand,
                    MessageBoxButtons.OK
                );
            }
            catch (UpdateServiceException ex)
            {
                MainForm.WriteException(ex);
                MainForm.ShowMessageBox(
                    ex.Message,
                    "Actualizar",
                    MessageBoxIcon.Hand,
                    MessageBoxButtons.OK
                );
            }
            finally
            {
                updateService.Dispose();
                updateService = null;
            }
        }

        private void UpdateForm_Load(object sender, EventArgs e)
        {
            Icon = Icon.FromHandle(Resources.tool_update.GetHicon());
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
            UserNameTextBox = new TextBox();
            PasswordTextBox = new TextBox();
            label2 = new Label();
            label3 = new Label();
            CloseButton = new Button();
            OkButton = new Button();
            SuspendLayout();
            // 
            // UserNameTextBox
            // 
            UserNameTextBox.Location = new Point(12, 25);
            UserNameTextBox.Name = "UserNameTextBox";
            UserNameTextBox.Size = new Size(264, 20);
            UserNameTextBox.TabIndex = 2;
            // 
            // PasswordTextBox
            // 
            PasswordTextBox.Location = new Point(12, 78);
            PasswordTextBox.Name = "PasswordTextBox";
            PasswordTextBox.Size = new Size(264, 20);
            PasswordTextBox.TabIndex = 4;
            PasswordTextBox.UseSystemPasswordChar = true;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(12, 9);
            label2.Name = "label2";
            label2.Size = new Size(96, 13);
            label2.TabIndex = 6;
            label2.Text = "Nombre de usuario";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(12, 62);
            label3.Name = "label3";
            label3.Size = new Size(61, 13);
            label3.TabIndex = 7;
            label3.Text = "Contraseña";
            // 
            // CloseButton
            // 
            CloseButton.DialogResult = DialogResult.Cancel;
            CloseButton.Location = new Point(201, 118);
            CloseButton.Name = "CloseButton";
            CloseButton.Size = new Size(75, 23);
            CloseButton.TabIndex = 8;
            CloseButton.Text = "Cancelar";
            CloseButton.UseVisualStyleBackColor = true;
            CloseButton.Click += new EventHandler(CancelButton_Click);
            // 
            // OkButton
            // 
            OkButton.Location = new Point(120, 118);
            OkButton.Name = "OkButton";
            OkButton.Size = new Size(75, 23);
            OkButton.TabIndex = 9;
            OkButton.Text = "Proceder";
            OkButton.UseVisualStyleBackColor = true;
            OkButton.Click += new EventHandler(OkButton_Click);
            // 
            // UpdateForm
            // 
            AcceptButton = OkButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = CloseButton;
            ClientSize = new Size(292, 153);
            Controls.Add(OkButton);
            Controls.Add(CloseButton);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(PasswordTextBox);
            Controls.Add(UserNameTextBox);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UpdateForm";
            Text = "Actualizar";
            Load += new EventHandler(UpdateForm_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

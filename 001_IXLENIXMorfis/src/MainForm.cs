/*
 * Lets the user list Excel workbooks, choose a send type and run ProcesarAnexos over every listed
 * workbook, showing its progress in the status bar. Each workbook's messages are shown as child
 * nodes in the tree. A MorfisService is built from a schema XML file under the application-data
 * folder. It supplies the send types, equivalences and institution data. The form rebuilds it on
 * load, after the update dialog closes, and when another schema is picked. Each rebuild refills
 * the send-type combo and refreshes the status text. The tree's root nodes are keyed by full file
 * path, and both processing and error display look books up by that key.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using IXLENIX.Morfis.Bll;
using IXLENIX.Morfis.Bll.Services;
using IXLENIX.Morfis.Poco;
using IXLENIX.Morfis.Properties;
// ReSharper disable LocalizableElement

namespace IXLENIX.Morfis
{
    public class MainForm : Form
    {
        /// <summary>
        /// Owned by the form: each reload disposes the previous instance before creating the next,
        /// and ProcessFiles reads send types, equivalences and the first institution from it.
        /// </summary>
        private MorfisService _morfisService;

        /// <summary>
        /// Built in code by LoadForm rather than the designer. Its date, formatted yyyyMMdd,
        /// becomes the second part of the container name.
        /// </summary>
        private DateTimePicker _processDatePicker;
        /// <summary>
        /// Subfolder of the application-data IXLENIX folder that holds the default schema and the
        /// log file.
        /// </summary>
        private const string MORFIS_SCHEMA_FOLDER = "MORFIS2";
        /// <summary>
        /// Subfolder of the Personal folder used as the processing work folder. It also prefixes
        /// every dialog and message-box caption.
        /// </summary>
        private const string MORFIS_WORK_FOLDER = "MORFIS";
        private IContainer components;
        private ToolStrip MainTs;
        private StatusStrip MainSs;
        private ToolStripStatusLabel MainToolStripStatusLabel;
        private ToolStripProgressBar MainToolStripProgressBar;
        private ToolStripStatusLabel VersionTssl;
        private ToolStripStatusLabel SchemaTssl;
        private ToolStripButton MorfisUpdateTsb;
        private ToolStripButton EncryptDecryptTbs;
        private ToolStripButton FileAddTsb;
        private ToolStripContainer MainTsc;
        private ToolStrip ProcessToolStrip;
        private ToolStripButton FileRemoveTsb;
        private ToolStripComboBox TipoEnvioTscb;
        private ToolStripButton ProcessFilesTbs;
        private TreeView MainTreeView;
        private ContextMenuStrip MainCms;
        private ToolStripMenuItem OpenBookTsmi;
        private ToolStripButton OpenFolderToolStripButton;
        
        public MainForm()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            LoadForm();
        }

        private void AddFile_Click(object sender, EventArgs e)
        {
            // Books cannot be added while no GnuPG path is known, so processing is reachable only
            // after GnuPG was found.
            if (GnuPgWrapper.GnuPgPath == null)
            {
                ShowMessageBox(Resources.ErrorGnuPgNotFound);
                return;
            }

            var ofd = new OpenFileDialog
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                Filter = "Microsoft Excel (.xls, .xlsx, .xlsm) |*.xlsx; *.xls; *.xlsm",
                FilterIndex = 1,
                Multiselect = true,
                Title = MORFIS_WORK_FOLDER + " - Agregar Archivo"
            };

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                foreach (var fileName in ofd.FileNames)
                {
                    // Full paths are node keys, so picking an already listed file adds nothing.
                    // The Error handler finds books by this same key.
                    if (!MainTreeView.Nodes.ContainsKey(fileName))
                    {
                        MainTreeView.Nodes.Add(fileName, fileName);
                    }
                }

                // Shown after any OK, even when every chosen file was already listed.
                ProcessToolStrip.Visible = true;
            }

            ofd.Dispose();
            ofd = null;
        }

        private void RemoveFile_Click(object sender, EventArgs e)
        {
            RemoveFiles();
        }

        private void MainTreeView_KeyUp(object sender, KeyEventArgs e)
        {
            // Delete acts like the remove button on the selected node's workbook.
            if (e.KeyCode == Keys.Delete)
            {
                RemoveFiles();
            }
        }

        private void OpenBook_Click(object sender, EventArgs e)
        {
            var node = MainTreeView.SelectedNode;
            if (node != null)
            {
                // Climbs to the root so that right-clicking a sheet or message node still opens
                // its workbook, whose Name is the full path.
                while (node.Level > 0)
                {
                    node = node.Parent;
                }
                OpenFile(node.Name);
            }
        }

        private void ProcessFiles_Click(object sender, EventArgs e)
        {
            ProcessFiles();
        }

        private void EncryptDecrypt_Click(object sender, EventArgs e)
        {
            var frm = new EncryptDecryptForm();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void Update_Click(object sender, EventArgs e)
        {
            var frm = new UpdateForm();
            frm.ShowDialog();
            frm.Dispose();

            // Rebuilds the service from the default schema after the update dialog closes,
            // refilling send types and status.
            LoadMorfisService();
        }

        private void OpenFolderToolStripButton_Click(object sender, EventArgs e)
        {
            OpenFile(GetWorkFolderPath());
        }

        // --------------------------------------------------------------------

        private void LoadForm()
        {
            // Shows the assembly version in the status bar.
            VersionTssl.Text = typeof(MainForm).Assembly.GetName().Version.ToString();

            // Hidden until a file is added, because processing needs at least one book.
            ProcessToolStrip.Visible = false;
            MainToolStripStatusLabel.Text = "";

            // Must run before any processing, since ProcessFiles dereferences _morfisService
            // without a null check.
            LoadMorfisService();

            // add "DateTimePicker" manually via code
            _processDatePicker = new DateTimePicker
            {
                Format = DateTimePickerFormat.Short,
                Value = DateTime.Now.AddDays((DateTime.Now.Day) * -1),
                Width = 100
            };
            // The picker defaults to today minus today's day number, which is the last day of the
            // previous month; on the 15th it subtracts 15 days.
            var dtpTsch = new ToolStripControlHost(_processDatePicker)
            {
                AutoSize = true,
            };

            // give "Book" some imagery
            var imageList = new ImageList();
            // Keys become state-image indexes 0 and 1. The Error handler picks one by casting the
            // message type to int.
            imageList.Images.Add("Information", SystemIcons.Information);
            imageList.Images.Add("Error", SystemIcons.Error);

            MainTreeView.StateImageList = imageList;

            // Index 2 places the picker after the remove button and send-type combo, before the
            // process button.
            ProcessToolStrip.Items.Insert(2, dtpTsch);

            // Mono leaves the last buttons of the main tool strip out of place until it is laid
            // out once more.
            MainTs.PerformLayout();
        }

        private void LoadMorfisService()
        {
            // The default schema is dsMORFIS.xml in the application-data schema folder.
            var schemaPath = GetSchemaFolderPath() + @"\dsMORFIS.xml";
            LoadMorfisService(schemaPath);
        }

        private void LoadMorfisService(string SchemaPath)
        {
            // Releases the old service before replacing it, so only one instance is alive.
            if (_morfisService != null)
            {
                _morfisService.Dispose();
                _morfisService = null;
            }

            _morfisService = new MorfisService(SchemaPath);

            // Clearing first keeps repeated reloads from duplicating send types; it also drops the
            // current selection.
            if (TipoEnvioTscb.ComboBox.Items.Count > 0)
            {
                TipoEnvioTscb.ComboBox.Items.Clear();
            }

            TipoEnvioTscb.ComboBox.Items.AddRange(_morfisService.TipoEnvios.ToArray());

            // Status is refreshed only after the new service exists, because CheckStatus throws
            // when it is null.
            CheckStatus();
        }

        private void OpenFile(string filePath)
        {
            // Opens a workbook or the work folder with the shell's associated program.
            Process.Start(filePath);
        }

        private void RemoveFiles()
        {
            TreeNode node = MainTreeView.SelectedNode;
            if (node != null)
            {
                while (node.Level > 0)
                {
                    node = node.Parent;
                }
                // Removes the whole workbook node, even when a sheet or message node was selected.
                MainTreeView.Nodes.Remove(node);

                // Hides processing controls once no books remain.
                if (MainTreeView.Nodes.Count == 0)
                {
                    ProcessToolStrip.Visible = false;
                }
            }
        }

        private void ProcessFiles()
        {
            // Clears results from any earlier run. A checked book is one that received messages;
            // its icon and children are reset.
            foreach (var node in MainTreeView.Nodes.Cast<TreeNode>().Where(tn => tn.Checked))
            {
                node.Checked = false;
                node.StateImageIndex = -1;
                node.Nodes.Clear();
            }

            // Checked after the reset, so a missing send type still leaves the tree cleared.
            if (TipoEnvioTscb.SelectedItem == null)
            {
                ShowMessageBox("Seleccione el tipo de envío.", "Procesando libros");
                return;
            }

            // The first institution's short name starts the container name.
            var institucionPublica = _morfisService.Instituciones[0].NombreCorto;
            var tipoEnvio = TipoEnvioTscb.SelectedItem as TipoEnvio;

            // Only equivalences belonging to the chosen send type reach the processor.
            var equivalencias =
                _morfisService.Equivalencias.Where(e => e.IdTipoEnvio == tipoEnvio.Id).ToList();

            var workDirectory = GetWorkFolderPath();
            // Every listed book is processed, not only the selected one.
            var filesToProcess = MainTreeView.Nodes.Cast<TreeNode>().Select(n => n.Name).ToArray();

            var postDate = _processDatePicker.Value.ToString("yyyyMMdd");
            // Result is name_postdate_timestamp, with the timestamp as yyyyMMdd_HHmmss at the
            // moment processing starts.
            var containerName = institucionPublica + "_"
                + postDate + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");

            // Builds a character class from the escaped invalid file-name characters. For example,
            // a short name "A/B" yields "AB" in the container name.
            var invalidRegex = string.Format(@"[{0}]",
                Regex.Escape(new string(Path.GetInvalidFileNameChars())));
            var reg = new Regex(invalidRegex);
            containerName = reg.Replace(containerName, "");

            var process = new ProcesarAnexos
            {
                Equivalencias = equivalencias,
                WorkFolder = workDirectory,

                GpgPath = GnuPgWrapper.GnuPgPath,
                SisbanfMail = Settings.Default.SisbanfMail
            };

            // Progress is scaled by 100 to fit the bar's default 0–100 range, so 0.25 shows 25.
            process.Processing += (sender, e) =>
            {
                MainToolStripProgressBar.Value = (int)(e.Progress * 100);
                MainToolStripStatusLabel.Text = e.Message;
            };

            // Relies on e.BookName matching a root key, which holds because the processor received
            // those same paths.
            process.Error += (sender, e) =>
            {
                var bookNode = MainTreeView.Nodes[e.BookName];
                // The first message checks the book. Later ones only raise its icon when their
                // type's int value is higher, so the book shows its worst message.
                if (!bookNode.Checked)
                {
                    bookNode.Checked = true;
                    bookNode.StateImageIndex = (int)e.MessageType;

                }
                else if (bookNode.StateImageIndex < (int)e.MessageType)
                {
                    bookNode.StateImageIndex = (int)e.MessageType;
                }

                // Messages for a known sheet go under that sheet, keyed by cell, raising the sheet
                // icon the same way.
                if (bookNode.Nodes.ContainsKey(e.SheetName))
                {
                    var sheetNode = bookNode.Nodes[e.SheetName];
                    sheetNode.Nodes.Add(e.Cell, e.Message);
                    if (sheetNode.StateImageIndex < (int)e.MessageType)
                    {
                        sheetNode.StateImageIndex = (int)e.MessageType;
                    }
                }
                else
                {
                    // A new sheet node starts checked with this message's icon. Messages with no
                    // sheet sit directly under the book.
                    if (!string.IsNullOrEmpty(e.SheetName))
                    {
                        var sheetNode = bookNode.Nodes.Add(e.SheetName, e.SheetName);
                        sheetNode.Checked = true;
                        sheetNode.StateImageIndex = (int)e.MessageType;
                        sheetNode.Nodes.Add(e.Cell, e.Message);
                    }
                    else
                    {
                        bookNode.Nodes.Add(e.Message);
                    }
                }
            };
 
            // Any exception is written to the log and then rethrown.
            try
            {
                process.Process(filesToProcess, containerName);
                // Errors reported through events still let Process return; EndWithErrors tells the
                // user no send file was prepared.
                if (process.EndWithErrors)
                {
                    ShowMessageBox("Se encontraron errores durante el proceso, el archivo de envío no se preparó.", "Procesando");
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
                throw ex;
            }

            process = null;
        }

        // --------------------------------------------------------------------
        #region Status

        private void CheckStatus()
        {
            // Order sets priority: a missing GnuPG message hides an outdated-schema message.
            if (_morfisService == null)
            {
                throw new Exception("Los esquemas no han sido cargados.");
            }

            if (GnuPgWrapper.GnuPgPath == null)
            {
                MainToolStripStatusLabel.Text = Resources.InfoGnuPgNotFound;
                return;
            }

            // An institution Id of 0 in the loaded schema is shown as outdated data.
            if (_morfisService.Instituciones[0].Id == 0)
            {
                MainToolStripStatusLabel.Text = Resources.InfoMorfisOutdated;
                return;
            }

            // Clears only its own two messages, leaving any other status text such as processing
            // messages.
            if (MainToolStripStatusLabel.Text == Resources.InfoGnuPgNotFound ||
                MainToolStripStatusLabel.Text == Resources.InfoMorfisOutdated)
            {
                MainToolStripStatusLabel.Text = "";
            }
        }

        #endregion

        // --------------------------------------------------------------------
        #region Route to Files or Directories

        public static void ShowMessageBox(string message, string caption = null,
            MessageBoxIcon icons = MessageBoxIcon.Hand, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            // A caption "Procesando" becomes "MORFIS - Procesando"; a null or blank caption leaves
            // just "MORFIS".
            caption = MORFIS_WORK_FOLDER + (string.IsNullOrWhiteSpace(caption) ? "" : " - " + caption);

            MessageBox.Show(message, caption, buttons, icons);
        }

        public static void WriteException(Exception ex)
        {
            // Opens in append mode, so each exception adds a block after earlier entries.
            var log = new StreamWriter(GetLogPath(), true);
            log.WriteLine(new string('=', 60));
            // Timestamp is converted to UTC.
            log.WriteLine("Fecha:   " + DateTime.Now.ToUniversalTime());
            log.WriteLine("Type:    " + ex.GetType());
            log.WriteLine("Message: " + ex.Message);
            log.WriteLine("Source:  " + ex.Source);
            log.WriteLine("StackTrace:");
            log.WriteLine(ex.StackTrace);
            // Walks the whole inner-exception chain, writing one block per level.
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
                log.WriteLine("Inner Exception: " + ex.GetType());
                log.WriteLine(new string('-', 60));
                log.WriteLine("Message: " + ex.Message);
                log.WriteLine("Source:  " + ex.Source);
                log.WriteLine("StackTrace:");
                log.WriteLine(ex.StackTrace);
            }
            log.Flush();
            log.Close();
            log = null;
        }

        // --------------------------------------------------------------------

        private void SelectSchema()
        {
            // Starts in the default schema folder but accepts any XML file.
            var ofd = new OpenFileDialog
            {
                InitialDirectory = GetSchemaFolderPath(),
                Filter = @"Morfis Esquema (.xml) |*.xml",
                FilterIndex = 1,
                Title = MORFIS_WORK_FOLDER + @" - Seleccionar Esquema"
            };

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                var fileInfo = new FileInfo(ofd.FileName);

                // Loading the chosen file rebuilds the service and send types before the label is
                // updated.
                LoadMorfisService(fileInfo.FullName);

                // The label shows the file name without its extension, and the tooltip shows the
                // folder.
                SchemaTssl.Text = fileInfo.Name.Replace(fileInfo.Extension, "");
                SchemaTssl.ToolTipText = fileInfo.DirectoryName;
            }
        }

        /// <summary>
        /// Both the schema and the log are placed in this folder.
        /// </summary>
        private static string GetSchemaFolderPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                + @"\IXLENIX\" + MORFIS_SCHEMA_FOLDER;
        }

        /// <summary>
        /// Log file named after the product, next to the schemas.
        /// </summary>
        private static string GetLogPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                + @"\IXLENIX\" + MORFIS_SCHEMA_FOLDER + @"\" + Application.ProductName + ".log";
        }

        /// <summary>
        /// Work folder under the user's Personal folder.
        /// </summary>
        private static string GetWorkFolderPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + MORFIS_WORK_FOLDER;
        }

        #endregion

        /// <summary>
        /// Double-clicking the schema label is the only route to picking another schema.
        /// </summary>
        private void SchemaTssl_DoubleClick(object sender, EventArgs e)
        {
            SelectSchema();
        }

        /// <summary>
        /// Disposes designer components when called with disposing true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: main tool strip, hidden process strip, tree with context menu,
        /// and status bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.MainTs = new System.Windows.Forms.ToolStrip();
            this.OpenFolderToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.MorfisUpdateTsb = new System.Windows.Forms.ToolStripButton();
            this.EncryptDecryptTbs = new System.Windows.Forms.ToolStripButton();
            this.FileAddTsb = new System.Windows.Forms.ToolStripButton();
            this.MainSs = new System.Windows.Forms.StatusStrip();
            this.SchemaTssl = new System.Windows.Forms.ToolStripStatusLabel();
            this.MainToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.MainToolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.VersionTssl = new System.Windows.Forms.ToolStripStatusLabel();
            this.MainTsc = new System.Windows.Forms.ToolStripContainer();
            this.MainTreeView = new System.Windows.Forms.TreeView();
            this.MainCms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OpenBookTsmi = new System.Windows.Forms.ToolStripMenuItem();
            this.ProcessToolStrip = new System.Windows.Forms.ToolStrip();
            this.FileRemoveTsb = new System.Windows.Forms.ToolStripButton();
            this.TipoEnvioTscb = new System.Windows.Forms.ToolStripComboBox();
            this.ProcessFilesTbs = new System.Windows.Forms.ToolStripButton();
            this.MainTs.SuspendLayout();
            this.MainSs.SuspendLayout();
            this.MainTsc.ContentPanel.SuspendLayout();
            this.MainTsc.TopToolStripPanel.SuspendLayout();
            this.MainTsc.SuspendLayout();
            this.MainCms.SuspendLayout();
            this.ProcessToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTs
            // 
            this.MainTs.Dock = System.Windows.Forms.DockStyle.None;
            this.MainTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenFolderToolStripButton,
            this.MorfisUpdateTsb,
            this.EncryptDecryptTbs,
            this.FileAddTsb});
            this.MainTs.Location = new System.Drawing.Point(3, 0);
            this.MainTs.Name = "MainTs";
            this.MainTs.Size = new System.Drawing.Size(104, 25);
            this.MainTs.TabIndex = 0;
            this.MainTs.Text = "toolStrip1";
            // 
            // OpenFolderToolStripButton
            // 
            this.OpenFolderToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OpenFolderToolStripButton.Image = global::IXLENIX.Morfis.Properties.Resources.tool_open;
            this.OpenFolderToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OpenFolderToolStripButton.Name = "OpenFolderToolStripButton";
            this.OpenFolderToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.OpenFolderToolStripButton.Text = "Abrir Carpeta";
            this.OpenFolderToolStripButton.ToolTipText = "Abrir carpeta de trabajo";
            this.OpenFolderToolStripButton.Click += new System.EventHandler(this.OpenFolderToolStripButton_Click);
            // 
            // MorfisUpdateTsb
            // 
            this.MorfisUpdateTsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MorfisUpdateTsb.Image = global::IXLENIX.Morfis.Properties.Resources.tool_update;
            this.MorfisUpdateTsb.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MorfisUpdateTsb.Name = "MorfisUpdateTsb";
            this.MorfisUpdateTsb.Size = new System.Drawing.Size(23, 22);
            this.MorfisUpdateTsb.Text = "^";
            this.MorfisUpdateTsb.ToolTipText = "Actualizar";
            this.MorfisUpdateTsb.Click += new System.EventHandler(this.Update_Click);
            // 
            // EncryptDecryptTbs
            // 
            this.EncryptDecryptTbs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.EncryptDecryptTbs.Image = global::IXLENIX.Morfis.Properties.Resources.tool_encrypt;
            this.EncryptDecryptTbs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EncryptDecryptTbs.Name = "EncryptDecryptTbs";
            this.EncryptDecryptTbs.Size = new System.Drawing.Size(23, 22);
            this.EncryptDecryptTbs.Text = "~";
            this.EncryptDecryptTbs.ToolTipText = "Encriptar / Desencriptar";
            this.EncryptDecryptTbs.Click += new System.EventHandler(this.EncryptDecrypt_Click);
            // 
            // FileAddTsb
            // 
            this.FileAddTsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FileAddTsb.Image = global::IXLENIX.Morfis.Properties.Resources.tool_add;
            this.FileAddTsb.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FileAddTsb.Name = "FileAddTsb";
            this.FileAddTsb.Size = new System.Drawing.Size(23, 22);
            this.FileAddTsb.Text = "Add";
            this.FileAddTsb.ToolTipText = "Agregar archivo";
            this.FileAddTsb.Click += new System.EventHandler(this.AddFile_Click);
            // 
            // MainSs
            // 
            this.MainSs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SchemaTssl,
            this.MainToolStripStatusLabel,
            this.MainToolStripProgressBar,
            this.VersionTssl});
            this.MainSs.Location = new System.Drawing.Point(0, 239);
            this.MainSs.Name = "MainSs";
            this.MainSs.Size = new System.Drawing.Size(636, 22);
            this.MainSs.TabIndex = 1;
            this.MainSs.Text = "statusStrip1";
            // 
            // SchemaTssl
            // 
            this.SchemaTssl.AutoToolTip = true;
            this.SchemaTssl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SchemaTssl.DoubleClickEnabled = true;
            this.SchemaTssl.Name = "SchemaTssl";
            this.SchemaTssl.Size = new System.Drawing.Size(61, 17);
            this.SchemaTssl.Text = "dsMORFIS";
            this.SchemaTssl.ToolTipText = "Esquema por defecto.";
            this.SchemaTssl.DoubleClick += new System.EventHandler(this.SchemaTssl_DoubleClick);
            // 
            // MainToolStripStatusLabel
            // 
            this.MainToolStripStatusLabel.Name = "MainToolStripStatusLabel";
            this.MainToolStripStatusLabel.Size = new System.Drawing.Size(360, 17);
            this.MainToolStripStatusLabel.Spring = true;
            this.MainToolStripStatusLabel.Text = "Example text";
            this.MainToolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // MainToolStripProgressBar
            // 
            this.MainToolStripProgressBar.Name = "MainToolStripProgressBar";
            this.MainToolStripProgressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // VersionTssl
            // 
            this.VersionTssl.Name = "VersionTssl";
            this.VersionTssl.Size = new System.Drawing.Size(67, 17);
            this.VersionTssl.Text = "AppVersion";
            // 
            // MainTsc
            // 
            // 
            // MainTsc.ContentPanel
            // 
            this.MainTsc.ContentPanel.Controls.Add(this.MainTreeView);
            this.MainTsc.ContentPanel.Size = new System.Drawing.Size(636, 214);
            this.MainTsc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTsc.Location = new System.Drawing.Point(0, 0);
            this.MainTsc.Name = "MainTsc";
            this.MainTsc.Size = new System.Drawing.Size(636, 239);
            this.MainTsc.TabIndex = 3;
            this.MainTsc.Text = "toolStripContainer1";
            // 
            // MainTsc.TopToolStripPanel
            // 
            this.MainTsc.TopToolStripPanel.Controls.Add(this.MainTs);
            this.MainTsc.TopToolStripPanel.Controls.Add(this.ProcessToolStrip);
            // 
            // MainTreeView
            // 
            this.MainTreeView.ContextMenuStrip = this.MainCms;
            this.MainTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTreeView.Location = new System.Drawing.Point(0, 0);
            this.MainTreeView.Name = "MainTreeView";
            this.MainTreeView.Size = new System.Drawing.Size(636, 214);
            this.MainTreeView.TabIndex = 0;
            this.MainTreeView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainTreeView_KeyUp);
            // 
            // MainCms
            // 
            this.MainCms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenBookTsmi});
            this.MainCms.Name = "cmsMain";
            this.MainCms.ShowImageMargin = false;
            this.MainCms.Size = new System.Drawing.Size(79, 26);
            // 
            // OpenBookTsmi
            // 
            this.OpenBookTsmi.Name = "OpenBookTsmi";
            this.OpenBookTsmi.Size = new System.Drawing.Size(78, 22);
            this.OpenBookTsmi.Text = "Open";
            this.OpenBookTsmi.Click += new System.EventHandler(this.OpenBook_Click);
            // 
            // ProcessToolStrip
            // 
            this.ProcessToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.ProcessToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileRemoveTsb,
            this.TipoEnvioTscb,
            this.ProcessFilesTbs});
            this.ProcessToolStrip.Location = new System.Drawing.Point(107, 0);
            this.ProcessToolStrip.Name = "ProcessToolStrip";
            this.ProcessToolStrip.Size = new System.Drawing.Size(181, 25);
            this.ProcessToolStrip.TabIndex = 1;
            // 
            // FileRemoveTsb
            // 
            this.FileRemoveTsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FileRemoveTsb.Image = global::IXLENIX.Morfis.Properties.Resources.tool_remove;
            this.FileRemoveTsb.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FileRemoveTsb.Name = "FileRemoveTsb";
            this.FileRemoveTsb.Size = new System.Drawing.Size(23, 22);
            this.FileRemoveTsb.Text = "-";
            this.FileRemoveTsb.ToolTipText = "Remover archivo";
            this.FileRemoveTsb.Click += new System.EventHandler(this.RemoveFile_Click);
            // 
            // TipoEnvioTscb
            // 
            this.TipoEnvioTscb.AutoToolTip = true;
            this.TipoEnvioTscb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TipoEnvioTscb.DropDownWidth = 250;
            this.TipoEnvioTscb.Name = "TipoEnvioTscb";
            this.TipoEnvioTscb.Size = new System.Drawing.Size(121, 25);
            this.TipoEnvioTscb.ToolTipText = "Tipo de envío";
            // 
            // ProcessFilesTbs
            // 
            this.ProcessFilesTbs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ProcessFilesTbs.Image = global::IXLENIX.Morfis.Properties.Resources.tool_process;
            this.ProcessFilesTbs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ProcessFilesTbs.Name = "ProcessFilesTbs";
            this.ProcessFilesTbs.Size = new System.Drawing.Size(23, 22);
            this.ProcessFilesTbs.Text = "Procesar";
            this.ProcessFilesTbs.Click += new System.EventHandler(this.ProcessFiles_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 261);
            this.Controls.Add(this.MainTsc);
            this.Controls.Add(this.MainSs);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "MORFIS 2";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.MainTs.ResumeLayout(false);
            this.MainTs.PerformLayout();
            this.MainSs.ResumeLayout(false);
            this.MainSs.PerformLayout();
            this.MainTsc.ContentPanel.ResumeLayout(false);
            this.MainTsc.TopToolStripPanel.ResumeLayout(false);
            this.MainTsc.TopToolStripPanel.PerformLayout();
            this.MainTsc.ResumeLayout(false);
            this.MainTsc.PerformLayout();
            this.MainCms.ResumeLayout(false);
            this.ProcessToolStrip.ResumeLayout(false);
            this.ProcessToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}

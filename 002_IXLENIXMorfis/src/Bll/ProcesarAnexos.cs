using Excel = Microsoft.Office.Interop.Excel;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using IXLENIX.Morfis.Bll.Properties;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Diagnostics;
using IXLENIX.Morfis.Poco;

namespace IXLENIX.Morfis.Bll
{
    public partial class ProcesarAnexos
    {
        #region Nuevo WrapExcel

        /// <summary>
        /// El total de subprocesos que no varían, como crear zip, crear dat, etc
        /// </summary>
        public const byte FIXED_SUBPROCESS_COUNT = 5;

        /// <summary>
        /// Backing field de la propiedad EndWithErrors
        /// </summary>
        bool _hasErrors;

        /// <summary>
        /// Backing field de la propiedad WorkFolder
        /// </summary>
        string _workFolder;

        /// <summary>
        /// Propiedades que se pasaran como parámetro al devolver el evento
        /// </summary>
        ProcessBookEventArg _processEventArgs;

        /// <summary>
        /// Backing field de GPGPath
        /// </summary>
        string _gpgPath;

        /// <summary>
        /// Se dispara cuando hay un evento de procesamiento en las rutinas, por lo general se dispara
        /// cuando se inicia un subproceso de procesamiento de datos.
        /// </summary>
        public event ProcessEventHandler Processing;

        /// <summary>
        /// Se dispara cuando hay un error en las rutinas, pero no necesariamente es un evento fatal
        /// </summary>
        public event ProcessErrorEventHandler Error;

        /// <summary>
        /// Constructor predeterminado
        /// </summary>
        public ProcesarAnexos()
        {
            _workFolder = "";
            _hasErrors = false;
            _gpgPath = "";
        }

        /// <summary>
        /// Correo del destinatario para el cifrado GPG
        /// </summary>
        public string SisbanfMail { get; set; }

        /// <summary>
        /// Carpeta de trabajo, por defecto es la carpeta temporal
        /// </summary>
        public string WorkFolder
        {
            get { return _workFolder; }
            set
            {
                if (!IsValidPath(value))
                {
                    throw new DirectoryNotFoundException($"El directorio '{value}' no existe.");
                }

                // Trailing backslash is required because ProcessSheets builds paths by plain
                // concatenation.
                if (value.EndsWith("\\"))
                {
                    _workFolder = value;
                }
                else
                {
                    _workFolder = $"{value}\\";
                }
            }
        }

        public string GpgPath
        {
            get { return _gpgPath; }
            set
            {
                if (!IsValidPath(value))
                {
                    throw new FileNotFoundException("La ruta del GNUPG es invalida", value);
                }
                _gpgPath = value;
            }
        }

        public bool EndWithErrors { get { return _hasErrors; } }

        /// <summary>
        /// Comprueba si la ruta usada tanto en rutas de libros y carpetas como la del GPG son correctas
        /// </summary>
        /// <param name="path">Ruta a validar</param>
        /// <returns>Devuelve true si la ruta existe, de lo contrario false</returns>
        bool IsValidPath(string path)
        {
            if (File.Exists(path))
            {
                return true;
            }
            if (Directory.Exists(path))
            {
                return true;
            }
            return false;
        }

        bool AreThereTextFiles(string path)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            // Only top-level .txt files count, matching what CompressFiles and DeleteFiles pick
            // up.
            return di.GetFiles("*.txt", SearchOption.TopDirectoryOnly).Length > 0;
        }

        public static string RangeAddress(int row1, int col1, int row2, int col2)
        {
            return CellAddress(row1, col1) + ":" + CellAddress(row2, col2);
        }

        public static string CellAddress(int row, int col)
        {
            return ColNum2Letter(col) + row.ToString();
        }

        /// <summary>
        /// Bijective base 26: 1 gives A, 26 gives Z, 27 gives AA, 28 gives AB, 702 gives ZZ. Zero
        /// or negative input yields non-letter characters.
        /// </summary>
        public static string ColNum2Letter(int col)
        {
            if (col <= 26)
            {
                return ((char)(col + 'A' - 1)).ToString();
            }

            // Shifting by one makes 26 map to Z rather than carrying; for 52, col 51 gives 1 and
            // 25, so "A" plus "Z".
            col -= 1;
            return ColNum2Letter(col / 26) + ColNum2Letter(col % 26 + 1);
        }

        /// <summary>
        /// Convierte una matriz de celdas en un archivo compatible con MORFIS.
        /// </summary>
        /// <param name="values">Matriz de celdas</param>
        /// <param name="textFilePath">Ruta de destino del archivo TXT</param>
        /// <param name="columns"></param>
        void CellsToText(object[,] values, string textFilePath, IList<Estructura> columns)
        {
            StreamWriter textWriter = null;
            var line = new StringBuilder();
            try
            {
                int totalColumns = columns.Count;
                // A row with all cells empty produces only separators, e.g. 4 columns give "|||";
                // that row ends the sheet.
                string EmptyLine = new string('|', (totalColumns - 1));
                int c, l;

                // Encoding.Default is the system ANSI code page, not UTF-8.
                textWriter = new StreamWriter(textFilePath, true, Encoding.Default);
                for (l = 1; l <= values.GetLength(0); l++)
                {
                    line.Clear();
                    for (c = 1; c <= totalColumns; c++)
                    {
                        object colValue;
                        // Row l + 1 because the data range starts at row 2 under the header, so
                        // array row 1 is sheet row 2.
                        string cellAddress = CellAddress(l + 1, c);
                        string dataType = columns[c - 1].DataType.ToLower();

                        _processEventArgs.Cell = cellAddress;
                        if (values[l, c] == null)
                        {
                            colValue = "";
                        }
                        else if (dataType.IndexOf("char") > -1)
                        {
                            // A null CharacterMaximumLength makes the comparison false, so no
                            // length limit applies.
                            if (values[l, c].ToString().Length > columns[c - 1].CharacterMaximumLength)
                            {
                                OnError($"Error, la longitud de la celda [{cellAddress}] supera el máximo ({columns[c - 1].CharacterMaximumLength})");
                                // Length errors do not pass isError, but the default is true, so
                                // they still block the output.
                                colValue = "";
                            }
                            else
                            {
                                // Character values are quoted; an embedded quote or pipe is
                                // written as is.
                                colValue = $"\"{values[l, c]}\"";
                            }
                        }
                        else if (dataType.IndexOf("datetime") > -1)
                        {
                            try
                            {
                                // Only a cell already holding a DateTime converts; text dates fail
                                // the cast and become empty.
                                colValue = ((DateTime)values[l, c]).ToString("yyyyMMdd");
                            }
                            catch (InvalidCastException)
                            {
                                OnError($"Error, falló la conversión del valor de la celda [" + cellAddress + "], se espera una fecha.", true);
                                colValue = "";
                            }
                        }
                        else if (dataType.IndexOf("bigint") > -1)
                        {
                            if (Int64.TryParse(values[l, c].ToString(), out long a))
                            {
                                colValue = a.ToString();
                            }
                            else
                            {
                                OnError("Error, falló la conversión del valor de la celda [" + cellAddress + "], se espera un entero largo.", true);
                                colValue = "";
                            }
                        }
                        else if (dataType.IndexOf("int") > -1)
                        {
                            if (Int32.TryParse(values[l, c].ToString(), out int a))
                            {
                                colValue = a.ToString();
                            }
                            else
                            {
                                OnError("Error, falló la conversión del valor de la celda [" + cellAddress + "], se espera un entero.", true);
                                colValue = "";
                            }
                        }
                        else if (dataType.IndexOf("numeric") > -1)
                        {
                            // Parsing and ToString use the current culture, so the decimal
                            // separator depends on the machine.
                            if (Double.TryParse(values[l, c].ToString(), out double a))
                            {
                                colValue = a.ToString();
                            }
                            else
                            {
                                OnError("Error, falló la conversión del valor de la celda [" + cellAddress + "], se espera un valor numérico.", true);
                                colValue = "";
                            }
                        }
                        else
                        {
                            colValue = values[l, c];
                        }

                        if (c == totalColumns)
                        {
                            line.Append(colValue);
                        }
                        else
                        {
                            line.AppendFormat("{0}|", colValue);
                        }
                    }
                    // A row with every value empty or rejected also matches EmptyLine and stops
                    // reading, dropping later rows.
                    if (line.ToString() == EmptyLine)
                    {
                        break;
                    }
                    textWriter.WriteLine(line.ToString());
                }
            }
            catch (InvalidCastException ex)
            {
                throw ex;
            }
            catch (IOException ex)
            {
                throw ex;
            }
            finally
            {
                if (textWriter != null)
                {
                    textWriter.Flush();
                    textWriter.Close();
                    textWriter = null;
                }
            }
        }

        /// <summary>
        /// Listado de equivalencias de origen a destino
        /// </summary>
        public IList<Equivalencia> Equivalencias { get; set; }

        /// <summary>
        /// Genera el hash sha1 y lo agrega al nombre del fichero.
        /// </summary>
        /// <param name="filePath">Ruta del archivo que se le calculara el SHA1 para agregar al nombre</param>
        public static void AddHashToFileName(string filePath)
        {
            string fileHash = GetSha1Sum(filePath);
            // Extension is forced to .dat; the hash is of the encrypted file, lowercase hex of 40
            // characters.
            string newFilePath = Path.GetDirectoryName(filePath) + "\\" + Path.GetFileNameWithoutExtension(filePath) + "_" + fileHash + ".dat";
            File.Move(filePath, newFilePath);
        }

        /// <summary>
        /// Calcula el sha1 del archivo
        /// </summary>
        /// <param name="filePath">Ruta del archivo</param>
        /// <returns>Retorna el sha1 en cadena</returns>
        public static string GetSha1Sum(string filePath)
        {
            // The stream is not closed if hashing throws.
            var fs = File.OpenRead(filePath);
            var sha1 = new SHA1CryptoServiceProvider();
            byte[] buffer = sha1.ComputeHash(fs);
            fs.Close();

            // Convert the binary hash to a string representation
            return BitConverter.ToString(buffer).Replace("-", "").ToLower();
        }

        /// <summary>
        /// Realiza la magia de procesar todas las hojas del libro y los comprime, cifra y
        /// <para>anexa el hash.</para>
        /// </summary>
        /// <param name="bookList"></param>
        /// <param name="finalFileName"></param>
        /// <remarks>
        /// <para>En caso de algún error, lanza un interrupción programada.</para>
        /// </remarks>
        public void Process(string[] bookList, string finalFileName)
        {
            // Reset per run so errors from an earlier call do not block this one.
            _hasErrors = false;

            if (string.IsNullOrEmpty(_workFolder) || string.IsNullOrWhiteSpace(SisbanfMail) || string.IsNullOrEmpty(_gpgPath) || Equivalencias == null || Equivalencias?.Count < 1)
            {
                throw new InvalidOperationException("La configuración para procesar el/los libro(s) es incorrecta.");
            }

            // Total steps is one per book plus the five fixed steps that follow.
            _processEventArgs = new ProcessBookEventArg(0, bookList.Length + FIXED_SUBPROCESS_COUNT);
            // WorkFolder already ends in a backslash, so this path holds a doubled separator,
            // which Windows accepts.
            string zipFile = _workFolder + "\\" + finalFileName + ".zip";
            string datFile = _workFolder + "\\" + finalFileName + ".dat";

            OnProcessing("Iniciando proceso");
            try
            {
                ProcessBooks(bookList);

                //Si hay algún error, no comprime, ni encripta ni genera el Hash, elimina los archivos como limpie y termina.
                if (!AreThereTextFiles(_workFolder))
                {
                    _processEventArgs.SheetName = "";
                    _processEventArgs.Cell = "";
                    OnError("No se procesó ningún archivo.", true);
                }

                if (_hasErrors == false)
                {
                    _processEventArgs.CurrentStep++;
                    OnProcessing("Comprimiendo archivos.");
                    // Replaces a zip of the same name left by an earlier run.
                    CompressFiles(_workFolder, zipFile, "*.txt");

                    _processEventArgs.CurrentStep++;
                    OnProcessing("Cifrando archivo.");
                    //LANZA UNA EXCEPCIÓN SI GPG NO FUNCIONA
                    EncryptFile(zipFile, datFile, this.SisbanfMail);

                    _processEventArgs.CurrentStep++;
                    OnProcessing("Calculando hash.");
                    AddHashToFileName(datFile);
                }
            }
            finally
            {
                _processEventArgs.CurrentStep++;
                OnProcessing("Limpiando temporales.");
                // Text files are deleted even when a step above throws, so the next run does not
                // append to them; the .zip is left in the work folder.
                DeleteFiles(_workFolder, "*.txt");
            }

            _processEventArgs.CurrentStep++;
            OnProcessing("Finalizado");
        }

        /// <summary>
        /// Recorre la lista de libros y procesa solo los que se encuentran físicamente
        /// </summary>
        /// <param name="bookList">Lista con rutas de los libros que se encuentren físicamente</param>
        void ProcessBooks(string[] bookList)
        {
            foreach (string bookFilePath in bookList)
            {
                _processEventArgs.BookName = bookFilePath;
                _processEventArgs.CurrentStep++;
                OnProcessing("Procesando " + Path.GetFileName(bookFilePath));

                try
                {
                    // Passes the Equivalencias property; ProcessSheets iterates the property, not
                    // its parameter.
                    ProcessSheets(bookFilePath, _workFolder, this.Equivalencias);
                }
                catch (FileNotFoundException)
                {
                    // A missing book is reported as an error and the loop continues with the next
                    // book.
                    OnError("Error, el libro no se encontró.", true);
                    continue;
                }
                catch (COMException ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Carga el libro de excel, en forma de array y recorre los datos en las
        /// <para>celdas como el origen, comparándolos con la tabla de equivalencia</para>
        /// </summary>
        /// <param name="bookFilePath">Ruta y nombre del libro</param>
        /// <param name="workingDirectory">Directorio en el que se trabaja</param>
        /// <param name="equivalencias">Listado de equivalencias</param>
        void ProcessSheets(string bookFilePath, string workingDirectory, IList<Equivalencia> equivalencias)
        {
            string outputFile;
            string cellsRange;
            // Taken before Excel starts; with the time taken once it has started, cleanup kills only
            // the Excel process started in between, not one the user opens meanwhile.
            DateTime timeStamp = DateTime.Now;
            Excel._Worksheet worksheet;
            IList<Estructura> columns = null;


            if (!File.Exists(bookFilePath))
            {
                throw new FileNotFoundException($"El libro '{bookFilePath}' no fue encontrado. Pudo ser borrado o movido.", bookFilePath);
            }

            Excel._Application xlApp = (Excel._Application)Microsoft.VisualBasic.Interaction.CreateObject("Excel.Application");
            DateTime excelStarted = DateTime.Now;
            Excel._Workbook xlBook = null;

            if (xlApp == null)
            {
                throw new COMException("No se pudo levantar la instancia de Excel.");
            }

            try
            {
                xlApp.Workbooks.Open(bookFilePath);
                // Set after Open, so prompts raised while opening are still shown.
                xlApp.DisplayAlerts = false;
                xlBook = xlApp.Workbooks[1];

                foreach (Equivalencia eq in Equivalencias)
                {

                    // One text file per sheet; a second book with the same sheet appends to the
                    // same file.
                    outputFile = workingDirectory + eq.Origen + ".txt";
                    _processEventArgs.SheetName = eq.Origen;
                    columns = eq.Columnas;

                    try
                    {
                        worksheet = (Excel._Worksheet)xlBook.Sheets[eq.Origen];
                    }
                    catch (COMException ex)
                    {
                        // This code means the named sheet is absent; it is a warning, so
                        // processing goes on.
                        if (ex.ErrorCode == -2147352565)
                        {
                            worksheet = null;
                            OnError($"No se encontró la hoja '{eq.Origen}'.", false);
                            continue;
                        }
                        else
                        {
                            throw ex;
                        }
                    }

                    cellsRange = GetDataArea(worksheet);

                    if (String.IsNullOrEmpty(cellsRange))
                    {
                        // Empty sheets still get a zero-byte file so the package holds one file
                        // per sheet.
                        using (File.Create(outputFile)) { };
                        OnError($"La hoja '{eq.Origen}' no contenía datos.", false);
                    }
                    else
                    {
                        // Value returns a 1-based object array, which is why CellsToText indexes
                        // from 1.
                        object[,] EntireSheet = worksheet[cellsRange].get_Value() as object[,];
                        // Extra columns are ignored; too few block output with an error that
                        // shows the expected and the found counts.
                        if (EntireSheet.GetLength(1) < columns.Count)
                        {
                            OnError($"Error, verifique la cantidad de columnas, se esperaban {columns.Count} ({EntireSheet.GetLength(1)})");
                        }
                        else
                        {
                            CellsToText(EntireSheet, outputFile, columns);
                        }
                    }
                }
            }
            catch (COMException ex)
            {
                throw ex;
            }
            catch (NullReferenceException ex)
            {
                throw ex;
            }
            finally
            {
                if (xlBook != null)
                {
                    // Closes without saving so the source workbook is never modified.
                    xlBook.Close(false);
                }

                if (xlApp != null)
                {
                    xlApp.Quit();

                    var excelProcess = System.Diagnostics.Process.GetProcessesByName("Excel");
                    foreach (var process in excelProcess)
                    {
                        if (process.StartTime >= timeStamp && process.StartTime <= excelStarted)
                        {
                            process.Kill();
                        }
                    }

                }

                worksheet = null;
                xlBook = null;
                xlApp = null;
            }
        }

        /// <summary>
        /// Comprime todos los archivos txt en un solo archivo zip
        /// </summary>
        /// <param name="sourceFolder">Carpeta con los archivos TXT</param>
        /// <param name="zipFilePath">Nombre de salida del archivo Zip</param>
        /// <param name="fileMask">ej: *.txt</param>
        public void CompressFiles(string sourceFolder, string zipFilePath, string fileMask)
        {
            ZipArchive archiveFile = null;
            try
            {
                // Create mode fails on an existing file, so a zip of the same name is removed first.
                File.Delete(zipFilePath);
                archiveFile = ZipFile.Open(zipFilePath, ZipArchiveMode.Create);
                foreach (string filePath in Directory.EnumerateFiles(sourceFolder, fileMask))
                {
                    archiveFile.CreateEntryFromFile(filePath, Path.GetFileName(filePath), CompressionLevel.Optimal);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Disposing writes the archive and frees the file, also when an entry failed.
                archiveFile?.Dispose();
            }
        }

        /// <summary>
        /// Cifra un archivo usando GnuPG
        /// </summary>
        /// <param name="inputFile">Archivo que se desea cifrar</param>
        /// <param name="outputfile">Archivo resultado cifrado</param>
        public static void EncryptFile(string inputFile, string outputfile, string sisbanfMail)
        {
            // Uses the static GnuPgPath; the GpgPath property of this class is only checked for
            // non-empty, never applied.
            Bll.GnuPgWrapper pgp = new Bll.GnuPgWrapper()
            {
                RecipientMail = sisbanfMail
            };
            try
            {
                pgp.EncryptFile(inputFile, outputfile);
            }
            finally
            {
                pgp.Dispose();
            }
        }

        /// <summary>
        /// Borra los archivos TXT generados
        /// </summary>
        public void DeleteFiles(string folder, string mask)
        {
            string[] files = Directory.GetFiles(folder, mask);
            for (int i = 0; i < files.Length; i++)
            {
                // Guards against files removed between listing and deleting.
                if (File.Exists(files[i]))
                {
                    File.Delete(files[i]);
                }
            }
        }
        #endregion

        #region Eventos

        public void OnProcessing()
        {
            OnProcessing("");
        }

        /// <summary>
        /// Dispara el evento Processing
        /// </summary>
        /// <param name="message"></param>
        public void OnProcessing(string message)
        {
            _processEventArgs.Message = message;
            Processing?.Invoke(this, _processEventArgs);
        }

        public void OnError()
        {
            OnError("", true);
        }

        /// <summary>
        /// Dispara el evento Error
        /// </summary>
        /// <param name="message"></param>
        /// <param name="isError"></param>
        public void OnError(string message, bool isError = true)
        {
            // Once set, _hasErrors stays true for the rest of the run; warnings never clear or set
            // it.
            if ((!_hasErrors) & (isError))
            {
                _hasErrors = true;
            }
            // The same args object is shared and mutated, so handlers must copy values they keep.
            _processEventArgs.Message = message;
            _processEventArgs.MessageType = isError ? MessageType.Error : MessageType.Information;
            Error?.Invoke(this, _processEventArgs);
        }
        #endregion
    }
}

/*
 * Windows Forms window that collects an establishment FINESS, a DAF or OQN status, a period and
 * two folders, then runs one processing pass when the user clicks the run button. A pass closes
 * any open database held in `Etat`, opens a new one, and unzips the validated archive found for
 * those inputs into a working folder. It then loads the archive's BilanSE files, downloads the
 * server's result zip, compares archive signatures, imports the valuation file and writes a
 * semicolon-separated result file. Afterwards the database is deleted, the working folder is
 * removed and a run summary is written and opened. User choices are restored from application
 * settings on load and saved on each run and on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Atih.ePMSI;
using Atih.Outils.ZipLib;
using VisualValoSSR.DAL;
using VisualValoSSR.Properties;
using VisualValoSSR.SERVICE;
using VisualValoSSR.Service;
using Message = VisualValoSSR.SERVICE.Message;

namespace VisualValoSSR
{
    public class FrmVisualValoSSR : Form
    {
        /// <summary>
        /// Service used twice per run: once to find the folder of the validated archive for the
        /// chosen inputs, and once to load the PMSI info whose archive signature is checked against
        /// the download.
        /// </summary>
        private ImporterSrv _srvImporter = new ImporterSrv();
        /// <summary>
        /// One dialog serves both browse buttons, so the last path chosen for one folder is the
        /// starting point for the other.
        /// </summary>
        private FolderBrowserDialog fbdExplorer = new FolderBrowserDialog();

        /// <summary>
        /// Stays null in this class; Dispose only disposes it when it is not null.
        /// </summary>
        private IContainer components = null;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fichierToolStripMenuItem;
        private ToolStripMenuItem aideToolStripMenuItem;
        private Label lblPeriode;
        private ComboBox cbxdate;
        private Button btRepFicsSortie;
        private Button btQuitter;
        private Label lblRepSortie;
        private GroupBox grbRepSauvegardes;
        private Button btRepSauvegardes;
        private TextBox tbRepSauvegardes;
        private CheckBox cbUseDefaultDir;
        private GroupBox grbTraiter;
        private Button btTraiter;
        private TextBox tbRepSortie;
        private GroupBox grbIdentEtab;
        private RadioButton rbOqn;
        private RadioButton rbDaf;
        private Label lblStatut;
        private TextBox txtFINESS;
        private Label lblFINESS;
        private ToolStripMenuItem quitterToolStripMenuItem;
        private ToolStripMenuItem manuelToolStripMenuItem;
        private ToolStripMenuItem aProposToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem paramétrageToolStripMenuItem;
        private ToolStripMenuItem paramétrageEPopEtRépertoiresToolStripMenuItem;

        public FrmVisualValoSSR()
        {
            InitializeComponent();
        }

        public string RenvoiTitreFenetre()
        {
            var version = GetType().Assembly.GetName().Version.ToString();
            return Application.ProductName.Trim() + " " + version;
        }

        /// <summary>
        /// Applies the default archive folder for the checked status, then restores saved settings.
        /// </summary>
        private void FrmVisualValoSSR_Load(object sender, EventArgs e)
        {
            Text = RenvoiTitreFenetre();

            if (cbUseDefaultDir.Checked)
            {
                if (rbDaf.Checked)
                {
                    tbRepSauvegardes.Text = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PMSI\DAF";
                }

                if (rbOqn.Checked)
                {
                    tbRepSauvegardes.Text = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PMSI\OQN";
                }
            }

            // Restoring the status radio button fires its CheckedChanged handler. While the
            // default-folder box is checked, that handler puts the default path back over any
            // restored archive folder.
            RestoreSettings();
        }

        #region bouton
        /// <summary>
        /// Checks the required fields, derives year, month and status, saves settings and runs the
        /// pass. Every error is shown in a message box instead of being rethrown, and the finally
        /// block always tries to write and open a summary file in the output folder.
        /// </summary>
        private void btTraiter_Click(object sender, EventArgs e)
        {
            bool success = false;
            DateTime dateD = DateTime.Now;

            Cursor = Cursors.WaitCursor;
            try
            {
                if (string.IsNullOrWhiteSpace(txtFINESS.Text))
                    throw new Exception("Le champ 'FINESS' est obligatoire.");

                if (!rbDaf.Checked && !rbOqn.Checked)
                    throw new Exception("Le type de fonctionnement est obligatoire.");

                if (string.IsNullOrWhiteSpace(cbxdate.Text))
                    throw new Exception("Le champ 'Période' est obligatoire.");

                if (string.IsNullOrWhiteSpace(tbRepSortie.Text))
                    throw new Exception("Le champ 'répertoire des fichiers de sortie' est obligatoire.");

                // The default archive path is worked out again here, so a run never uses an
                // outdated path after the status changed.
                if (cbUseDefaultDir.Checked)
                {
                    if (rbDaf.Checked)
                    {
                        tbRepSauvegardes.Text = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PMSI\DAF";
                    }
                    else if (rbOqn.Checked)
                    {
                        tbRepSauvegardes.Text = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PMSI\OQN";
                    }
                    else
                    {
                        tbRepSauvegardes.Text = string.Empty;
                    }
                }
                                
                // Period items look like "2017 - M5" or "2017 - M10". The year is the first four
                // characters and the month starts at index 8. A 9-character text such as "2017 -
                // M5" gives month "5", and a 10-character one such as "2017 - M10" gives "10",
                // with no leading zero.
                var annee = cbxdate.Text.Substring(0, 4);
                string mois;
                if (cbxdate.Text.Length == 9) mois = cbxdate.Text.Substring(8, 1);
                else mois = cbxdate.Text.Substring(8, 2);

                // If neither button is checked, Statut stays empty, but the check above has
                // already thrown in that case.
                string Statut = string.Empty;
                if (rbDaf.Checked) Statut = ServConst.daf;
                if (rbOqn.Checked) Statut = ServConst.oqn;

                // mise à jour de la configuration
                SaveSettings();

                // Settings are saved only after all validation has passed, so a rejected run
                // leaves the stored settings unchanged.
                Traiter(txtFINESS.Text, annee, mois, Statut, tbRepSauvegardes.Text, "EPOP DATABASE", tbRepSortie.Text);
                // Set only when Traiter returns normally, including when the user declines to go
                // on after a signature mismatch.
                success = true;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                Cursor = Cursors.Default;
                // The summary overwrites any earlier ResultatTraitement.txt and is written even
                // when the run failed. Any error while writing it is swallowed.
                try
                {
                    DateTime heureF = DateTime.Now;

                    using (var swResult = new StreamWriter(tbRepSortie.Text + "\\ResultatTraitement.txt", false, Encoding.Default))
                    {
                        // Only the hours, minutes and seconds parts are printed, so a run of 75
                        // seconds reads "0h1m15s".
                        var ts = heureF.Subtract(dateD);

                        swResult.WriteLine("\r\n" + "---------------------------------------------");
                        swResult.WriteLine("{0} version {1}", Application.ProductName, Application.ProductVersion);
                        swResult.WriteLine("FINESS:\t\t{0}", txtFINESS.Text);
                        swResult.WriteLine("Période:\t{0}", cbxdate.Text);
                        swResult.WriteLine("Date/Heure de traitement:\t{0} {1}", dateD.ToShortDateString(), dateD.ToShortTimeString());
                        swResult.WriteLine("Durée du traitement:\t{0}h{1}m{2}s", ts.Hours, ts.Minutes, ts.Seconds);
                        swResult.WriteLine("Réussite du traitement:\t{0}", (success ? "Oui" : "Non"));

                        if (success)
                        {
                            swResult.WriteLine("\r\n" + "Fichiers résultats:\r\n{0}", tbRepSortie.Text);
                        }

                        swResult.WriteLine("\r\n" + "---------------------------------------------");
                    }
                }
                catch
                {
                    //ignore
                }

                //Open result file
                if (File.Exists(tbRepSortie.Text + "\\ResultatTraitement.txt"))
                {
                    // Opens the summary with the program the shell associates with .txt. A
                    // Win32Exception, such as when no program is associated, is ignored.
                    try
                    {
                        Process.Start(tbRepSortie.Text + "\\ResultatTraitement.txt");
                    }
                    catch (Win32Exception)
                    {
                        //ignore
                    }
                }
            }
        }
        #endregion

        #region Page HPF
        /// <summary>
        /// When the box is checked, manual folder entry is turned off and the default path for the
        /// current status is applied. Unchecking it keeps the path that is already shown.
        /// </summary>
        private void cbUseDefaultDir_CheckedChanged(object sender, EventArgs e)
        {
            btRepSauvegardes.Enabled = !cbUseDefaultDir.Checked;
            tbRepSauvegardes.Enabled = btRepSauvegardes.Enabled;

            SelectDefaultDirectoryArchive();
        }

        private void btRepSauvegardes_Click(object sender, EventArgs e)
        {
            if (fbdExplorer.ShowDialog(this) == DialogResult.OK)
                tbRepSauvegardes.Text = fbdExplorer.SelectedPath;
        }
        #endregion

        private void btRepFicsSortie_Click(object sender, EventArgs e)
        {
            if (fbdExplorer.ShowDialog(this) == DialogResult.OK)
                tbRepSortie.Text = fbdExplorer.SelectedPath;
        }

        private void btQuitter_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Does nothing when the manual file is missing. The warning appears only when starting it
        /// throws.
        /// </summary>
        private void mniManuel_Click(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(Application.StartupPath + @"\Doc\MANUEL.chm"))
                {
                    Process.Start(Application.StartupPath + @"\Doc\MANUEL.chm");
                }
            }
            catch
            {
                MessageBox.Show("Problème d'accès au manuel.", "Visual Valo SSR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Any error from the About dialog is swallowed.
        /// </summary>
        private void mniAPropos_Click(object sender, EventArgs e)
        {
            try
            {
                FrmAPropos frm = new FrmAPropos();
                frm.ShowDialog();
            }
            catch
            {
                // vu le faible impact de la chose, on passe ...
            }
        }

        /// <summary>
        /// Saves settings on every close, whether or not a run took place.
        /// </summary>
        private void FrmVisualValoSSR_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveSettings();
        }

        #region méthode privée
        /// <summary>
        /// Each saved folder is restored only if it still exists on disk; otherwise its text box
        /// keeps its current value. The checkbox is restored before the status radio button, so
        /// that button's handler sees the restored checkbox state.
        /// </summary>
        private void RestoreSettings()
        {
            txtFINESS.Text = Settings.Default.FINESS;
            cbUseDefaultDir.Checked = Settings.Default.UseDefaultDir;

            if (Directory.Exists(Settings.Default.RepSauvAnonymiser)) tbRepSauvegardes.Text = Settings.Default.RepSauvAnonymiser;
            if (Directory.Exists(Settings.Default.RepSauvSortie)) tbRepSortie.Text = Settings.Default.RepSauvSortie;

            if (Settings.Default.Statut == ServConst.daf) rbDaf.Checked = true;
            if (Settings.Default.Statut == ServConst.oqn) rbOqn.Checked = true;

            btRepSauvegardes.Enabled = !cbUseDefaultDir.Checked;
            
            cbxdate.Text = Settings.Default.UseDefautPeriode;

            tbRepSauvegardes.Enabled = btRepSauvegardes.Enabled;
        }

        /// <summary>
        /// Statut is written only when a radio button is checked, so with neither checked the
        /// earlier saved value stays.
        /// </summary>
        private void SaveSettings()
        {
            //sauvegarde
            Settings.Default.FINESS = txtFINESS.Text;
            Settings.Default.UseDefaultDir = cbUseDefaultDir.Checked;
            Settings.Default.RepSauvAnonymiser = tbRepSauvegardes.Text;
            Settings.Default.RepSauvSortie = tbRepSortie.Text;
            Settings.Default.UseDefautPeriode = cbxdate.Text;

            if (rbDaf.Checked) Settings.Default.Statut = ServConst.daf;
            if (rbOqn.Checked) Settings.Default.Statut = ServConst.oqn;

            Settings.Default.Save();            
        }

        /// <summary>
        /// Runs one pass against a new database: close any earlier one, create a new one from
        /// `Etat.NomBDD`, import the archive, then build the results. Whether it succeeds or fails,
        /// the finally block deletes the database and removes the working folder. Import must run
        /// before CreateValoFileResult, which relies on the loaded data.
        /// </summary>
        private void Traiter(string finess, string annee, string periode, string statut, string repsauv, string repBd, string repSortie)
        {
            try
            {
                if (Etat.BaseEtab != null) Etat.BaseEtab.FermetureBase();
                Etat.BaseEtab = new GestionBase(new FileInfo(Etat.NomBDD));
                ImportDataArchives(finess, annee, periode, statut, repsauv);

                CreateValoFileResult(finess, annee, periode, statut, repSortie);

            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                // Runs even when an exception is being rethrown, so nothing from a failed run
                // stays in the database or the working folder.
                Etat.BaseEtab.SuppressionBase();
                CleanData(finess, annee, periode);
            }
        }

        /// <summary>
        /// Recursively deletes the whole working folder, including the downloaded zip and every
        /// unzipped file. Any error is rethrown.
        /// </summary>
        private static void CleanData(string finess, string Annee, string Periode)
        {
            try
            {
                if (Directory.Exists(Etat.RepTravailDefaut))
                {
                    Directory.Delete(Etat.RepTravailDefaut, true);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Unzips both archive files into the same local folder and loads the BilanSE files there.
        /// The .cds and .sta files are required; the .har file is loaded only when present.
        /// </summary>
        private void ImportDataArchives(string finess, string Annee, string Periode, string Statut, string RepArch)
        {
            // For example, a working folder "C:\Tmp\" and a setting "\Loc\" give "C:\Tmp\Loc\".
            // File names are appended to rep with nothing between them, so the setting must end
            // with a backslash.
            string rep = Etat.RepTravailDefaut.TrimEnd('\\') + "\\" + ConfigurationManager.AppSettings[@"REP TRAVAIL LOC"].TrimStart('\\');
            string nomArchive = "";
           
            try
            {
                // Returns the folder that holds the two archive files unzipped below.
                nomArchive = _srvImporter.RecupereFichierValiderEPmsi(finess, Annee, Periode, Statut, RepArch);
                AtihZipNetLib azipArc = new AtihZipNetLib();
                azipArc.OutputFolder = rep;
                azipArc.ZipFileName = nomArchive + @"\Archive et Validation.his_valid";
                azipArc.Unzip();

                azipArc = new AtihZipNetLib();
                azipArc.OutputFolder = rep;
                azipArc.ZipFileName = nomArchive + @"\Archive et Validation.zip";
                azipArc.Unzip();
                
                // File names have the form FINESS.year.month.BilanSE.ext, for example
                // "F.2017.5.BilanSE.cds" for month 5.
                string fichAddTra = finess + "." + Annee + "." + Periode;
                string filterOrig = fichAddTra + @".BilanSE.cds";

                if (Directory.GetFiles(rep, filterOrig).Length == 0) throw new Exception(String.Format(Message.ERREUR_TRA_FICHIER_INTROUVABLE, filterOrig));
                TraSrv srv = new TraSrv();
                srv.Enregistrer(rep + filterOrig);

                string filterOrigSta = fichAddTra + ".BilanSE.sta";
                if (Directory.GetFiles(rep, filterOrigSta).Length == 0) throw new Exception(String.Format(Message.ERREUR_STA_FICHIER_INTROUVABLE, filterOrigSta));
                StaSrv srvSta = new StaSrv();
                srvSta.Enregistrer(rep + filterOrigSta);

                //Recup fichier HPF
                string filtreOrigHpf = fichAddTra + @".BilanSE.har";
                if (Directory.GetFiles(rep, filtreOrigHpf).Length != 0)
                {
                    HpfSrv srvHpf = new HpfSrv();
                    srvHpf.Enregistrer(rep + filtreOrigHpf);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Downloads the server's response into VisualValoSSR.zip in RepTmp, first deleting any
        /// earlier copy. It can return normally after a web error, either when the connection fails
        /// or when the user chooses to go on, and in that case the zip may be missing or
        /// incomplete.
        /// </summary>
        private static void DownloadData(string url, string RepTmp)
        {
            Stream instream = null;
            FileStream fstream = null;
            BinaryWriter wrStream = null;
            HttpWebResponse httpResponse = null;
            HttpWebRequest httpRequest = null;

            // Lets the UI process pending messages before the blocking request starts.
            Application.DoEvents();

            try
            {
                //récupération paramètre de connexion Epop
                EPOPClientConfiguration epopConf = new EPOPClientConfiguration();
                // Proxy settings and credentials come from the ePOP client configuration file.
                epopConf.LoadFromFile();

                httpRequest = (HttpWebRequest)WebRequest.Create(new Uri(url));
                // No timeout, so a stalled server blocks the UI thread until the connection
                // drops.
                httpRequest.Timeout = System.Threading.Timeout.Infinite;

                if (epopConf.UseProxy)
                {
                    httpRequest.Proxy = Atih.ePMSI.Tools.Library.CreateProxy(epopConf.UseProxy, epopConf.ProxyHost, epopConf.ProxyPort,
                                                                  epopConf.UseProxyAutentification, epopConf.ProxyUser, epopConf.ProxyPassword);
                }
                else
                    httpRequest.Credentials = CredentialCache.DefaultCredentials;

                httpResponse = (HttpWebResponse)httpRequest.GetResponse();

                instream = httpResponse.GetResponseStream();

                // The response is copied in 1024-byte chunks.
                byte[] array = new byte[1024];

                // Delete data file
                File.Delete(RepTmp + "\\" + "VisualValoSSR.zip");

                //Create File to download
                fstream = new FileStream(RepTmp + "\\" + "VisualValoSSR.zip", FileMode.Create);
                wrStream = new BinaryWriter(fstream, Encoding.Default);

                int read;
                var i = 0;

                while ((read = instream.Read(array, 0, array.Length)) != 0)
                {
                    // Only the first byte of the first chunk is tested. When it is 'K', the
                    // exception is rethrown by the catch-all below and leaves the method.
                    if ((i == 0) && (array[0] == 'K'))
                    {//test si le retour de l'EPOP est une erreur
                        throw new Exception(Message.ERREUR_CO_ERREUR_EPOP_RETURN);
                    }

                    i++;
                    wrStream.Write(array, 0, read);
                }
            }
            catch (WebException ex)
            {
                // A 407 response closes the response without asking. Other HTTP statuses ask the
                // user whether to go on and rethrow on No. In both cases execution then continues
                // to the status check below.
                if (ex.Response is HttpWebResponse)
                {
                    httpResponse = (HttpWebResponse)ex.Response;
                    if(httpResponse.StatusCode.Equals(HttpStatusCode.ProxyAuthenticationRequired))
                    {
                        if (httpResponse != null) httpResponse.Close();
                        if (httpRequest != null) httpRequest = null;
                    }
                    else if (MessageBox.Show(Message.ERREUR_CO_ERROR_CODE_RES + httpResponse.StatusCode + Message.ERREUR_CO_CONTINUER
                                             , Message.TITLE_MSG_BOX_ATTENTION, MessageBoxButtons.YesNo
                                             , MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        if (httpResponse != null) httpResponse.Close();
                        if (httpRequest != null) httpRequest = null;
                    }
                    else throw;
                }

                
                // A connection failure only shows a message and returns. Any other status,
                // including the protocol error behind an HTTP status that has already been
                // handled, asks a second time and rethrows on No.
                if (ex.Status == WebExceptionStatus.ConnectFailure)
                {
                    MessageBox.Show(Message.ERREUR_CO_SERV_INDISPO + Environment.NewLine + Environment.NewLine + ex.Message,
                    Message.TITLE_MSG_BOX_ATTENTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (MessageBox.Show(Message.ERREUR_CO_ERROR_CONNEXION_CODE_RES + ex.Status + Message.ERREUR_CO_CONTINUER
                                             , Message.TITLE_MSG_BOX_ATTENTION, MessageBoxButtons.YesNo
                                             , MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    if (httpResponse != null) httpResponse.Close();
                    if (httpRequest != null) httpRequest = null;
                }
                else throw;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Streams are released in this order even after an error, so the half-written zip
                // file is not left open.
                if (instream != null) instream.Dispose();
                if (fstream != null) fstream.Dispose();
                if (wrStream != null) wrStream.Close();
            }
        }

        /// <summary>
        /// Downloads and unzips the result archive, checks its signature against the PMSI info, and
        /// if confirmed imports the valuation file and writes
        /// FINESS.year.month.BilanSE.zip.Resultat.txt in OutputDir.
        /// </summary>
        private void CreateValoFileResult(string finess, string annee, string periode, string statut, string OutputDir)
        {
            try
            {
                string repArrival = Etat.RepTravailDefaut.TrimEnd('\\') + "\\";
                string nomArchiveResultat = string.Format(@"{0}.{1}.{2}.BilanSE.zip", finess, annee, periode);
                string fileOut = string.Format(@"{0}\{1}.VisuVALOSSR.His_valid", repArrival, nomArchiveResultat);
                bool download = true;

                string statutTmp = statut;
                // For a DAF status the URL uses the HPF action value instead of the status itself.
                if (statut == ServConst.daf) statutTmp = ServConst.actionhpf;

                // The URL template in app settings takes {0} year, {1} month, {2} FINESS and {3}
                // status.
                string URL = string.Format(ConfigurationManager.AppSettings["URL_TELECHARGEMENT"],
                                          annee, periode, finess, statutTmp);

                DownloadData(URL, Etat.RepTravailDefaut.TrimEnd('\\'));
                
                //Récupérer fichier Zip
                AtihZipNetLib azipRes = new AtihZipNetLib();
                azipRes.ZipFileName = Etat.RepTravailDefaut + @"\VisualValoSSR.zip";
                azipRes.OutputFolder = Etat.RepTravailDefaut + @"\Res";

                // DownloadData returns normally after a web error when the user chooses to go on,
                // so a missing zip is the only sign here that the download failed.
                if (!File.Exists(azipRes.ZipFileName))
                {
                    throw new Exception("Vous ne pouvez pas visualiser les résultats!\r\n\r\nLe serveur repond par autre chose qu'un fichier attendu.");
                }

                try
                {
                    azipRes.Unzip();
                }
                catch (Exception exp)
                {
                    throw new Exception(@"Le dezippage rencontre un problème!", exp);
                }

                // If the expected file is not already present, the first *.his_valid file in Res
                // is renamed to it. When Res holds none, indexing [0] throws.
                if (!File.Exists(fileOut))
                {
                    DirectoryInfo dirResult = new DirectoryInfo(Etat.RepTravailDefaut.TrimEnd('\\') + @"\Res");
                    File.Move(dirResult.GetFiles(@"*.his_valid")[0].FullName, fileOut);
                }

                // The file must have at least two lines, and the second must be at least 32
                // characters long. Its first 32 characters are compared with the archive
                // signature.
                string SignatureArchiveAppPas;
                using (StreamReader sr = new StreamReader(fileOut, Encoding.Default))
                {
                    sr.ReadLine();
                    SignatureArchiveAppPas = sr.ReadLine().Substring(0, 32);
                }

                Atih.ePMSI.ePmsiInfo.GetInfoPMSI InfoPMSI = _srvImporter.ChargerInfoPMSI(finess, annee, periode, statut);

                if (SignatureArchiveAppPas != InfoPMSI.SignatureArchive)
                {
                    if (MessageBox.Show("Attention une discordance est apparue entre la signature de l'archive que vous souhaitez voir" + Environment.NewLine + 
                                        "et l'archive de sortie après traitement par l'EPOP." + Environment.NewLine +
                                        "Souhaitez-vous continuer l'analyse ?",
                                        "Page Visuel Valo SSR",
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.No)
                    {
                        // Declining skips the import and the result file without throwing, so the
                        // caller still counts the run as a success.
                        download = false;
                    }
                }

                if(download)
                {
                    
                    //Importation Fichier Valo dans la base de donnée
                    ValoSrv valoBus = new ValoSrv();
                    valoBus.Enregistrer(fileOut);

                    // Must run after the valuation import, because CreateResultFile reads the
                    // records this builds.
                    ResultSrv resultBus = new ResultSrv();
                    resultBus.Enregistrer();

                    //création du fichier résultat
                    CreateResultFile(finess, fileOut, string.Format(@"{0}\{1}.Resultat.txt", OutputDir, nomArchiveResultat));
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Writes the semicolon-separated result file. The header, with the entry-id column, is the
        /// same for DAF and OQN, and the file is written with the system default encoding.
        /// </summary>
        private void CreateResultFile(string finess, string ValoFileName, string ResultFileName)
        {
            try
            {
                // Pairs records with valuation lines by position: after the header line, the first
                // record takes the next line, and so on. A blank line, or a line missing because
                // the file ran out, produces no output row for its record.
                List<ResultSrv.Result> lstResult = new ResultSrv().RecupererResult();

                using (StreamReader srValo = new StreamReader(ValoFileName, Encoding.Default))
                {
                    srValo.ReadLine();
                    using (StreamWriter swResult = new StreamWriter(ResultFileName, false, Encoding.Default))
                    {
                        swResult.WriteLine(@"HOSPITAL-ID;VALOSSR-ID;VALOSSR-ENTREE-ID;VALOSSR-TYPE;VALOSSR-SEMAINE;VALOSSR-STATUT;VALOSSR-CODEERREUR;VALOSSR-MESSAGE;VALOSSR-DETAIL;");
                        foreach (ResultSrv.Result resSrv in lstResult)
                        {
                            string ligne = srValo.ReadLine();
                            if (!string.IsNullOrWhiteSpace(ligne))
                            {
                                // Each line must be at least 78 characters long. The character at
                                // offset 54 becomes the type column, and everything from offset 78
                                // on is appended as-is after the first five columns.
                                string typeValo = ligne.Substring(54, 1);
                                swResult.WriteLine(@"{0};{1};{2};{3};{4};{5}", finess, resSrv.NumAdmin, resSrv.NumEntree, typeValo, resSrv.NumSemaine, ligne.Remove(0, 78));
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        #endregion

        /// <summary>
        /// Changing status reapplies the default archive folder when the default box is checked.
        /// The radio buttons share one group box, so at most one is checked.
        /// </summary>
        private void rbDaf_CheckedChanged(object sender, EventArgs e)
        {
            SelectDefaultDirectoryArchive();
        }

        private void rbOqn_CheckedChanged(object sender, EventArgs e)
        {
            SelectDefaultDirectoryArchive();
        }

        /// <summary>
        /// Sets nothing when the box is unchecked or neither status is checked.
        /// </summary>
        protected void SelectDefaultDirectoryArchive()
        {
            if (cbUseDefaultDir.Checked)
            {
                if (rbDaf.Checked)
                {
                    tbRepSauvegardes.Text = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PMSI\DAF";
                }

                if (rbOqn.Checked)
                {
                    tbRepSauvegardes.Text = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\PMSI\OQN";
                }
            }
        }
       
        /// <summary>
        /// Opens the parameter dialog modally at 700x450, resizable and maximizable.
        /// </summary>
        private void paramétrageEPopEtRépertoiresToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Param frm = new Param();
            frm.Size = new Size(700, 450);
            frm.MaximizeBox = true;
            frm.AutoSizeMode = AutoSizeMode.GrowOnly;
            frm.FormBorderStyle = FormBorderStyle.Sizable;

            frm.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. The period list holds a fixed set of items from 2017
        /// M5 to M12, FINESS input is limited to 9 characters, the default-folder box starts
        /// checked, and both status buttons start unchecked.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmVisualValoSSR));
            this.menuStrip1 = new MenuStrip();
            this.fichierToolStripMenuItem = new ToolStripMenuItem();
            this.quitterToolStripMenuItem = new ToolStripMenuItem();
            this.paramétrageToolStripMenuItem = new ToolStripMenuItem();
            this.paramétrageEPopEtRépertoiresToolStripMenuItem = new ToolStripMenuItem();
            this.aideToolStripMenuItem = new ToolStripMenuItem();
            this.manuelToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.aProposToolStripMenuItem = new ToolStripMenuItem();
            this.lblPeriode = new Label();
            this.cbxdate = new ComboBox();
            this.btRepFicsSortie = new Button();
            this.btQuitter = new Button();
            this.lblRepSortie = new Label();
            this.grbRepSauvegardes = new GroupBox();
            this.btRepSauvegardes = new Button();
            this.tbRepSauvegardes = new TextBox();
            this.cbUseDefaultDir = new CheckBox();
            this.grbTraiter = new GroupBox();
            this.btTraiter = new Button();
            this.tbRepSortie = new TextBox();
            this.grbIdentEtab = new GroupBox();
            this.rbOqn = new RadioButton();
            this.rbDaf = new RadioButton();
            this.lblStatut = new Label();
            this.txtFINESS = new TextBox();
            this.lblFINESS = new Label();
            this.menuStrip1.SuspendLayout();
            this.grbRepSauvegardes.SuspendLayout();
            this.grbTraiter.SuspendLayout();
            this.grbIdentEtab.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fichierToolStripMenuItem,
            this.paramétrageToolStripMenuItem,
            this.aideToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(719, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fichierToolStripMenuItem
            // 
            this.fichierToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.quitterToolStripMenuItem});
            this.fichierToolStripMenuItem.Name = "fichierToolStripMenuItem";
            this.fichierToolStripMenuItem.Size = new Size(54, 20);
            this.fichierToolStripMenuItem.Text = "Fichier";
            // 
            // quitterToolStripMenuItem
            // 
            this.quitterToolStripMenuItem.Name = "quitterToolStripMenuItem";
            this.quitterToolStripMenuItem.Size = new Size(179, 22);
            this.quitterToolStripMenuItem.Text = "Quitter";
            this.quitterToolStripMenuItem.Click += new EventHandler(this.btQuitter_Click);
            // 
            // paramétrageToolStripMenuItem
            // 
            this.paramétrageToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.paramétrageEPopEtRépertoiresToolStripMenuItem});
            this.paramétrageToolStripMenuItem.Name = "paramétrageToolStripMenuItem";
            this.paramétrageToolStripMenuItem.Size = new Size(86, 20);
            this.paramétrageToolStripMenuItem.Text = "Paramétrage";
            // 
            // paramétrageEPopEtRépertoiresToolStripMenuItem
            // 
            this.paramétrageEPopEtRépertoiresToolStripMenuItem.Name = "paramétrageEPopEtRépertoiresToolStripMenuItem";
            this.paramétrageEPopEtRépertoiresToolStripMenuItem.Size = new Size(178, 22);
            this.paramétrageEPopEtRépertoiresToolStripMenuItem.Text = "ePop et répertoires";
            this.paramétrageEPopEtRépertoiresToolStripMenuItem.Click += new EventHandler(this.paramétrageEPopEtRépertoiresToolStripMenuItem_Click);
            // 
            // aideToolStripMenuItem
            // 
            this.aideToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.manuelToolStripMenuItem,
            this.toolStripSeparator1,
            this.aProposToolStripMenuItem});
            this.aideToolStripMenuItem.Name = "aideToolStripMenuItem";
            this.aideToolStripMenuItem.Size = new Size(24, 20);
            this.aideToolStripMenuItem.Text = "?";
            // 
            // manuelToolStripMenuItem
            // 
            this.manuelToolStripMenuItem.Name = "manuelToolStripMenuItem";
            this.manuelToolStripMenuItem.Size = new Size(179, 22);
            this.manuelToolStripMenuItem.Text = "Manuel";
            this.manuelToolStripMenuItem.Click += new EventHandler(this.mniManuel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(176, 6);
            // 
            // aProposToolStripMenuItem
            // 
            this.aProposToolStripMenuItem.Name = "aProposToolStripMenuItem";
            this.aProposToolStripMenuItem.Size = new Size(179, 22);
            this.aProposToolStripMenuItem.Text = "A propos";
            this.aProposToolStripMenuItem.Click += new EventHandler(this.mniAPropos_Click);
            // 
            // lblPeriode
            // 
            this.lblPeriode.AutoSize = true;
            this.lblPeriode.Location = new Point(6, 100);
            this.lblPeriode.Name = "lblPeriode";
            this.lblPeriode.Size = new Size(52, 13);
            this.lblPeriode.TabIndex = 28;
            this.lblPeriode.Text = "Période :";
            // 
            // cbxdate
            // 
            this.cbxdate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxdate.FlatStyle = FlatStyle.Flat;
            this.cbxdate.FormattingEnabled = true;
            this.cbxdate.ImeMode = ImeMode.NoControl;
            this.cbxdate.Items.AddRange(new object[] {
            "2017 - M5",
            "2017 - M6",
            "2017 - M7",
            "2017 - M8",
            "2017 - M9",
            "2017 - M10",
            "2017 - M11",
            "2017 - M12"});
            this.cbxdate.Location = new Point(6, 117);
            this.cbxdate.Name = "cbxdate";
            this.cbxdate.Size = new Size(167, 21);
            this.cbxdate.TabIndex = 21;
            // 
            // btRepFicsSortie
            // 
            this.btRepFicsSortie.FlatStyle = FlatStyle.Flat;
            this.btRepFicsSortie.Image = ((Image)(resources.GetObject("btRepFicsSortie.Image")));
            this.btRepFicsSortie.Location = new Point(661, 144);
            this.btRepFicsSortie.Name = "btRepFicsSortie";
            this.btRepFicsSortie.Size = new Size(29, 29);
            this.btRepFicsSortie.TabIndex = 27;
            this.btRepFicsSortie.UseVisualStyleBackColor = true;
            this.btRepFicsSortie.Click += new EventHandler(this.btRepFicsSortie_Click);
            // 
            // btQuitter
            // 
            this.btQuitter.FlatStyle = FlatStyle.Flat;
            this.btQuitter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btQuitter.Location = new Point(567, 327);
            this.btQuitter.Name = "btQuitter";
            this.btQuitter.Size = new Size(110, 23);
            this.btQuitter.TabIndex = 23;
            this.btQuitter.Text = "Quitter";
            this.btQuitter.UseVisualStyleBackColor = true;
            this.btQuitter.Click += new EventHandler(this.btQuitter_Click);
            // 
            // lblRepSortie
            // 
            this.lblRepSortie.AutoSize = true;
            this.lblRepSortie.Location = new Point(219, 137);
            this.lblRepSortie.Name = "lblRepSortie";
            this.lblRepSortie.Size = new Size(170, 13);
            this.lblRepSortie.TabIndex = 26;
            this.lblRepSortie.Text = "Répertoire des fichiers de sortie :";
            // 
            // grbRepSauvegardes
            // 
            this.grbRepSauvegardes.Controls.Add(this.btRepSauvegardes);
            this.grbRepSauvegardes.Controls.Add(this.tbRepSauvegardes);
            this.grbRepSauvegardes.Controls.Add(this.cbUseDefaultDir);
            this.grbRepSauvegardes.Location = new Point(201, 36);
            this.grbRepSauvegardes.Name = "grbRepSauvegardes";
            this.grbRepSauvegardes.Size = new Size(495, 78);
            this.grbRepSauvegardes.TabIndex = 24;
            this.grbRepSauvegardes.TabStop = false;
            this.grbRepSauvegardes.Text = "Répertoire des archives";
            // 
            // btRepSauvegardes
            // 
            this.btRepSauvegardes.FlatStyle = FlatStyle.Flat;
            this.btRepSauvegardes.Image = ((Image)(resources.GetObject("btRepSauvegardes.Image")));
            this.btRepSauvegardes.Location = new Point(460, 32);
            this.btRepSauvegardes.Name = "btRepSauvegardes";
            this.btRepSauvegardes.Size = new Size(29, 29);
            this.btRepSauvegardes.TabIndex = 14;
            this.btRepSauvegardes.UseVisualStyleBackColor = true;
            this.btRepSauvegardes.Click += new EventHandler(this.btRepSauvegardes_Click);
            // 
            // tbRepSauvegardes
            // 
            this.tbRepSauvegardes.BorderStyle = BorderStyle.FixedSingle;
            this.tbRepSauvegardes.Location = new Point(6, 41);
            this.tbRepSauvegardes.Name = "tbRepSauvegardes";
            this.tbRepSauvegardes.Size = new Size(448, 20);
            this.tbRepSauvegardes.TabIndex = 13;
            // 
            // cbUseDefaultDir
            // 
            this.cbUseDefaultDir.AutoSize = true;
            this.cbUseDefaultDir.Checked = true;
            this.cbUseDefaultDir.CheckState = CheckState.Checked;
            this.cbUseDefaultDir.Location = new Point(6, 20);
            this.cbUseDefaultDir.Name = "cbUseDefaultDir";
            this.cbUseDefaultDir.Size = new Size(248, 17);
            this.cbUseDefaultDir.TabIndex = 12;
            this.cbUseDefaultDir.Text = "Utiliser le répertoire des archives par défaut";
            this.cbUseDefaultDir.UseVisualStyleBackColor = true;
            this.cbUseDefaultDir.CheckedChanged += new EventHandler(this.cbUseDefaultDir_CheckedChanged);
            // 
            // grbTraiter
            // 
            this.grbTraiter.Controls.Add(this.btTraiter);
            this.grbTraiter.Location = new Point(57, 224);
            this.grbTraiter.Name = "grbTraiter";
            this.grbTraiter.Size = new Size(620, 56);
            this.grbTraiter.TabIndex = 22;
            this.grbTraiter.TabStop = false;
            // 
            // btTraiter
            // 
            this.btTraiter.FlatStyle = FlatStyle.Flat;
            this.btTraiter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btTraiter.Location = new Point(6, 19);
            this.btTraiter.Name = "btTraiter";
            this.btTraiter.Size = new Size(605, 23);
            this.btTraiter.TabIndex = 6;
            this.btTraiter.Text = "Lancer le traitement";
            this.btTraiter.UseVisualStyleBackColor = true;
            this.btTraiter.Click += new EventHandler(this.btTraiter_Click);
            // 
            // tbRepSortie
            // 
            this.tbRepSortie.BorderStyle = BorderStyle.FixedSingle;
            this.tbRepSortie.Location = new Point(207, 153);
            this.tbRepSortie.Name = "tbRepSortie";
            this.tbRepSortie.Size = new Size(448, 20);
            this.tbRepSortie.TabIndex = 25;
            // 
            // grbIdentEtab
            // 
            this.grbIdentEtab.Controls.Add(this.lblPeriode);
            this.grbIdentEtab.Controls.Add(this.rbOqn);
            this.grbIdentEtab.Controls.Add(this.cbxdate);
            this.grbIdentEtab.Controls.Add(this.rbDaf);
            this.grbIdentEtab.Controls.Add(this.lblStatut);
            this.grbIdentEtab.Controls.Add(this.txtFINESS);
            this.grbIdentEtab.Controls.Add(this.lblFINESS);
            this.grbIdentEtab.Location = new Point(12, 36);
            this.grbIdentEtab.Name = "grbIdentEtab";
            this.grbIdentEtab.Size = new Size(183, 159);
            this.grbIdentEtab.TabIndex = 20;
            this.grbIdentEtab.TabStop = false;
            this.grbIdentEtab.Text = "Identification de l'établissement";
            // 
            // rbOqn
            // 
            this.rbOqn.AutoSize = true;
            this.rbOqn.Location = new Point(124, 61);
            this.rbOqn.Name = "rbOqn";
            this.rbOqn.Size = new Size(49, 17);
            this.rbOqn.TabIndex = 29;
            this.rbOqn.TabStop = true;
            this.rbOqn.Text = "OQN";
            this.rbOqn.UseVisualStyleBackColor = true;
            this.rbOqn.CheckedChanged += new EventHandler(this.rbOqn_CheckedChanged);
            // 
            // rbDaf
            // 
            this.rbDaf.AutoSize = true;
            this.rbDaf.Location = new Point(67, 61);
            this.rbDaf.Name = "rbDaf";
            this.rbDaf.Size = new Size(46, 17);
            this.rbDaf.TabIndex = 29;
            this.rbDaf.TabStop = true;
            this.rbDaf.Text = "DAF";
            this.rbDaf.UseVisualStyleBackColor = true;
            this.rbDaf.CheckedChanged += new EventHandler(this.rbDaf_CheckedChanged);
            // 
            // lblStatut
            // 
            this.lblStatut.AutoSize = true;
            this.lblStatut.Location = new Point(7, 65);
            this.lblStatut.Name = "lblStatut";
            this.lblStatut.Size = new Size(35, 13);
            this.lblStatut.TabIndex = 29;
            this.lblStatut.Text = "Statut";
            // 
            // txtFINESS
            // 
            this.txtFINESS.BorderStyle = BorderStyle.FixedSingle;
            this.txtFINESS.Location = new Point(68, 20);
            this.txtFINESS.MaxLength = 9;
            this.txtFINESS.Name = "txtFINESS";
            this.txtFINESS.Size = new Size(84, 20);
            this.txtFINESS.TabIndex = 1;
            // 
            // lblFINESS
            // 
            this.lblFINESS.AutoSize = true;
            this.lblFINESS.Location = new Point(7, 24);
            this.lblFINESS.Name = "lblFINESS";
            this.lblFINESS.Size = new Size(37, 13);
            this.lblFINESS.TabIndex = 0;
            this.lblFINESS.Text = "FINESS";
            // 
            // FrmVisualValoSSR
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(719, 362);
            this.Controls.Add(this.btRepFicsSortie);
            this.Controls.Add(this.btQuitter);
            this.Controls.Add(this.lblRepSortie);
            this.Controls.Add(this.grbRepSauvegardes);
            this.Controls.Add(this.grbTraiter);
            this.Controls.Add(this.tbRepSortie);
            this.Controls.Add(this.grbIdentEtab);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FrmVisualValoSSR";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Visual Valo SSR";
            this.FormClosing += new FormClosingEventHandler(this.FrmVisualValoSSR_FormClosing);
            this.Load += new EventHandler(this.FrmVisualValoSSR_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.grbRepSauvegardes.ResumeLayout(false);
            this.grbRepSauvegardes.PerformLayout();
            this.grbTraiter.ResumeLayout(false);
            this.grbIdentEtab.ResumeLayout(false);
            this.grbIdentEtab.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

// Stand-in for the outside library Atih.ePMSI: the dialog that edits and saves the ePOP client
// configuration. OK saves it, Cancel leaves the file as it was.
using System;
using System.Windows.Forms;

namespace Atih.ePMSI
{
    public class Param : Form
    {
        private readonly CheckBox cbUseProxy = new CheckBox { Text = "Utiliser un proxy", AutoSize = true };
        private readonly TextBox tbProxyHost = new TextBox { Width = 300 };
        private readonly NumericUpDown nudProxyPort = new NumericUpDown { Maximum = 65535, Width = 100 };
        private readonly CheckBox cbProxyAuth = new CheckBox { Text = "Authentification du proxy", AutoSize = true };
        private readonly TextBox tbProxyUser = new TextBox { Width = 300 };
        private readonly TextBox tbProxyPassword = new TextBox { Width = 300, UseSystemPasswordChar = true };

        public Param()
        {
            Text = "Paramétrage ePOP";
            TableLayoutPanel grille = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10), AutoSize = true };
            grille.Controls.Add(cbUseProxy, 1, 0);
            Ajouter(grille, "Hôte du proxy :", tbProxyHost, 1);
            Ajouter(grille, "Port du proxy :", nudProxyPort, 2);
            grille.Controls.Add(cbProxyAuth, 1, 3);
            Ajouter(grille, "Utilisateur :", tbProxyUser, 4);
            Ajouter(grille, "Mot de passe :", tbProxyPassword, 5);

            Button btOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button btAnnuler = new Button { Text = "Annuler", DialogResult = DialogResult.Cancel };
            btOk.Click += btOk_Click;
            FlowLayoutPanel boutons = new FlowLayoutPanel { AutoSize = true };
            boutons.Controls.Add(btOk);
            boutons.Controls.Add(btAnnuler);
            grille.Controls.Add(boutons, 1, 6);
            Controls.Add(grille);
            AcceptButton = btOk;
            CancelButton = btAnnuler;

            EPOPClientConfiguration conf = new EPOPClientConfiguration();
            conf.LoadFromFile();
            cbUseProxy.Checked = conf.UseProxy;
            tbProxyHost.Text = conf.ProxyHost;
            nudProxyPort.Value = conf.ProxyPort;
            cbProxyAuth.Checked = conf.UseProxyAutentification;
            tbProxyUser.Text = conf.ProxyUser;
            tbProxyPassword.Text = conf.ProxyPassword;
        }

        private static void Ajouter(TableLayoutPanel grille, string libelle, Control controle, int ligne)
        {
            grille.Controls.Add(new Label { Text = libelle, AutoSize = true, Anchor = AnchorStyles.Left }, 0, ligne);
            grille.Controls.Add(controle, 1, ligne);
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            EPOPClientConfiguration conf = new EPOPClientConfiguration
            {
                UseProxy = cbUseProxy.Checked,
                ProxyHost = tbProxyHost.Text,
                ProxyPort = (int)nudProxyPort.Value,
                UseProxyAutentification = cbProxyAuth.Checked,
                ProxyUser = tbProxyUser.Text,
                ProxyPassword = tbProxyPassword.Text
            };
            conf.SaveToFile();
        }
    }
}

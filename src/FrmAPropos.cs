using System;
using System.Drawing;
using System.Windows.Forms;

namespace VisualValoSSR
{
    /// <summary>
    /// Boîte "A propos" : nom et version du produit, et un bouton qui la ferme.
    /// </summary>
    public class FrmAPropos : Form
    {
        private Label lblProduit;
        private Button btOk;

        public FrmAPropos()
        {
            lblProduit = new Label();
            btOk = new Button();

            lblProduit.AutoSize = true;
            lblProduit.Location = new Point(20, 20);
            // The title below and this label both come from the assembly's product name, which the
            // tests expect to be VisualValoSSR.
            lblProduit.Text = Application.ProductName + " version " + Application.ProductVersion;

            btOk.Location = new Point(20, 60);
            btOk.Text = "OK";
            btOk.DialogResult = DialogResult.OK;
            btOk.Click += new EventHandler(this.btOk_Click);

            ClientSize = new Size(320, 100);
            Controls.Add(lblProduit);
            Controls.Add(btOk);
            // Enter presses btOk, which closes the box.
            AcceptButton = btOk;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            // CenterParent only takes effect when the box is shown with an owner, as by
            // ShowDialog.
            StartPosition = FormStartPosition.CenterParent;
            Text = "A propos de " + Application.ProductName;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

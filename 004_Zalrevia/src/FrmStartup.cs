/*
 * Startup dialog choosing how the game runs: the window and full screen buttons hide the form and
 * call Gl.oMainDX.Main with DX.TRUE or DX.FALSE as window mode plus the title, while the config
 * button shows frmConfig modally and disposes it afterwards.
 */
using System;
using System.Windows.Forms;
using DxLibDLL;
using EasyIni;

namespace Zalrevia
{
    public partial class frmStartup : Form
    {
        public frmStartup()
        {
            InitializeComponent();
        }

        private void btnWindow_Click(object sender, EventArgs e)
        {
            this.Hide();
            GoDX(DX.TRUE);
        }

        private void btnFullScreen_Click(object sender, EventArgs e)
        {
            this.Hide();
            GoDX(DX.FALSE);
        }

        private void btnConfig_Click(object sender, EventArgs e)
        {
            var frm = new frmConfig();

            frm.ShowDialog(this);
            frm.Dispose();
        }
        private void GoDX(int pWindowMode)
        {
            string aTitle = "ZALREVIA";
            Gl.oMainDX.Main(pWindowMode, aTitle);
        }

        private void frmStartup_Load(object sender, EventArgs e)
        {

        }
    }
}

/*
 * A config dialog that edits the Gl.conf_* settings. It fills three combo boxes with eight button
 * labels and shows the current values. On OK it writes the choices back to Gl and calls
 * ConfigManager.WriteIni. aButtonStr and aButtonVal are parallel, so combo index i stands for
 * label i and DxLib pad constant i. Cancel closes without touching any setting.
 */
using System;
using System.Windows.Forms;
using DxLibDLL;
using EasyIni;

namespace Zalrevia
{
    public partial class frmConfig : Form
    {
        public frmConfig()
        {
            InitializeComponent();

            // SetButtonVal must run before SetItems, because ButtonValToIndex matches the stored
            // settings against aButtonVal. If the array were still zero-filled, each box would
            // fall back to index 0.
            SetButtonVal();
            SetItems();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            //画面をそのまま受け渡し用にセットする
            Gl.conf_ShowFPS = BoolToIntTF(chkShowFPS.Checked);
            Gl.conf_ShowHit = BoolToIntTF(chkShowHit.Checked);
            Gl.conf_AutoBomb = BoolToIntTF(chkAutoBomb.Checked);

            // SetItems selects an entry and the DropDownList style allows only list choices, so
            // the index used here stays within aButtonVal.
            Gl.conf_Shot = aButtonVal[cboShot.SelectedIndex];
            Gl.conf_Bomb = aButtonVal[cboBomb.SelectedIndex];
            Gl.conf_Special = aButtonVal[cboBlaster.SelectedIndex];

            // The settings are stored in Gl before WriteIni is called, and WriteIni is given no
            // arguments.
            ConfigManager.WriteIni();

            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        private string[] aButtonStr = { "ボタン1/Zキー","ボタン2/Xキー",
										"ボタン3/Cキー","ボタン4/Aキー",
										"ボタン5/Sキー","ボタン6/Dキー",
										"ボタン7/Qキー","ボタン8/Wキー" };

        /// <summary>
        /// SetButtonVal fills this array with the DxLib pad flags A, B, C, X, Y, Z, L, R in that
        /// order, matching the label order.
        /// </summary>
        private int[] aButtonVal = new int[8];

        //-----------------------------------------------------------//
        //コンボボックスをセットする
        //-----------------------------------------------------------//
        private void SetItems()
        {
            SetComboItem(); //コンボボックスの値をセットする

            //画面にデータをセットする
            chkShowFPS.Checked = IntTFtoBool(Gl.conf_ShowFPS);
            chkShowHit.Checked = IntTFtoBool(Gl.conf_ShowHit);
            chkAutoBomb.Checked = IntTFtoBool(Gl.conf_AutoBomb);

            cboShot.SelectedIndex = ButtonValToIndex(Gl.conf_Shot);
            cboBomb.SelectedIndex = ButtonValToIndex(Gl.conf_Bomb);
            cboBlaster.SelectedIndex = ButtonValToIndex(Gl.conf_Special);

        }

        //-----------------------------------------------------------//
        //ボタンの値をセットする
        //-----------------------------------------------------------//
        private void SetButtonVal()
        {
            aButtonVal[0] = DX.PAD_INPUT_A;
            aButtonVal[1] = DX.PAD_INPUT_B;
            aButtonVal[2] = DX.PAD_INPUT_C;
            aButtonVal[3] = DX.PAD_INPUT_X;
            aButtonVal[4] = DX.PAD_INPUT_Y;
            aButtonVal[5] = DX.PAD_INPUT_Z;
            aButtonVal[6] = DX.PAD_INPUT_L;
            aButtonVal[7] = DX.PAD_INPUT_R;
        }

        //-----------------------------------------------------------//
        //コンボボックスにデータを格納する
        //-----------------------------------------------------------//
        private void SetComboItem()
        {
            int i;
            // Each box is cleared first so its list never holds duplicate entries.
            cboShot.Items.Clear();
            for (i = 0; i < 8; i++)
            {
                cboShot.Items.Add(aButtonStr[i]);
            }

            cboBomb.Items.Clear();
            for (i = 0; i < 8; i++)
            {
                cboBomb.Items.Add(aButtonStr[i]);
            }

            cboBlaster.Items.Clear();
            for (i = 0; i < 8; i++)
            {
                cboBlaster.Items.Add(aButtonStr[i]);
            }
        }

        //-----------------------------------------------------------//
        //数値からインデックスを取得する
        //-----------------------------------------------------------//
        private int ButtonValToIndex(int pVal)
        {
            int i;
            // A value that matches no entry yields 0, so an unknown setting shows as the first
            // button.
            int ret = 0;

            for (i = 0; i < 8; i++)
            {
                if (pVal == aButtonVal[i])
                {
                    ret = i;
                    break;
                }
            }
            return ret;
        }

        //-----------------------------------------------------------//
        //intから0,1を受けてboolを返す
        //-----------------------------------------------------------//
        private bool IntTFtoBool(int pVal)
        {
            // Only 1 maps to true; 0 and any other value, such as 2 or -1, map to false.
            bool ret = false;
            if (pVal == 0)
            {
                ret = false;
            }
            else if (pVal == 1)
            {
                ret = true;
            }
            return ret;
        }

        //-----------------------------------------------------------//
        //boolから0,1を返す
        //-----------------------------------------------------------//
        private int BoolToIntTF(bool pVal)
        {
            // True becomes 1 and false becomes 0, the inverse of IntTFtoBool for the stored values
            // 0 and 1.
            int ret = 0;
            if (pVal == true)
            {
                ret = 1;
            }
            else if (pVal == false)
            {
                ret = 0;
            }
            return ret;
        }

    }

}

namespace Zalrevia
{
    partial class frmConfig
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.CheckBox chkShowFPS;
        private System.Windows.Forms.CheckBox chkShowHit;
        private System.Windows.Forms.CheckBox chkAutoBomb;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cboShot;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboBlaster;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cboBomb;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
			this.chkShowFPS = new System.Windows.Forms.CheckBox();
			this.chkShowHit = new System.Windows.Forms.CheckBox();
			this.chkAutoBomb = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cboShot = new System.Windows.Forms.ComboBox();
			this.cboBomb = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cboBlaster = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// chkShowFPS
			// 
			this.chkShowFPS.AutoSize = true;
			this.chkShowFPS.Location = new System.Drawing.Point(25, 30);
			this.chkShowFPS.Name = "chkShowFPS";
			this.chkShowFPS.Size = new System.Drawing.Size(69, 16);
			this.chkShowFPS.TabIndex = 0;
			this.chkShowFPS.Text = "FPS表示";
			this.chkShowFPS.UseVisualStyleBackColor = true;
			// 
			// chkShowHit
			// 
			this.chkShowHit.AutoSize = true;
			this.chkShowHit.Location = new System.Drawing.Point(25, 65);
			this.chkShowHit.Name = "chkShowHit";
			this.chkShowHit.Size = new System.Drawing.Size(101, 16);
			this.chkShowHit.TabIndex = 1;
			this.chkShowHit.Text = "当たり判定表示";
			this.chkShowHit.UseVisualStyleBackColor = true;
			// 
			// chkAutoBomb
			// 
			this.chkAutoBomb.AutoSize = true;
			this.chkAutoBomb.Location = new System.Drawing.Point(25, 102);
			this.chkAutoBomb.Name = "chkAutoBomb";
			this.chkAutoBomb.Size = new System.Drawing.Size(71, 16);
			this.chkAutoBomb.TabIndex = 2;
			this.chkAutoBomb.Text = "オートボム";
			this.chkAutoBomb.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cboBlaster);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.cboBomb);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.cboShot);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(150, 23);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(190, 191);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(36, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "ショット";
			// 
			// cboShot
			// 
			this.cboShot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboShot.FormattingEnabled = true;
			this.cboShot.Location = new System.Drawing.Point(6, 42);
			this.cboShot.Name = "cboShot";
			this.cboShot.Size = new System.Drawing.Size(158, 20);
			this.cboShot.TabIndex = 1;
			// 
			// cboBomb
			// 
			this.cboBomb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBomb.FormattingEnabled = true;
			this.cboBomb.Location = new System.Drawing.Point(6, 97);
			this.cboBomb.Name = "cboBomb";
			this.cboBomb.Size = new System.Drawing.Size(158, 20);
			this.cboBomb.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 79);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(25, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "ボム";
			// 
			// cboBlaster
			// 
			this.cboBlaster.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBlaster.FormattingEnabled = true;
			this.cboBlaster.Location = new System.Drawing.Point(6, 152);
			this.cboBlaster.Name = "cboBlaster";
			this.cboBlaster.Size = new System.Drawing.Size(158, 20);
			this.cboBlaster.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 134);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(49, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "ブラスター";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(150, 231);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(265, 231);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "CANCEL";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmConfig
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(356, 266);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.chkAutoBomb);
			this.Controls.Add(this.chkShowHit);
			this.Controls.Add(this.chkShowFPS);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConfig";
			this.Text = "コンフィグ";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion
    }
}

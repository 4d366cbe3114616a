namespace Zalrevia
{
    partial class frmStartup
    {
        private System.ComponentModel.IContainer components = null;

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
            this.btnWindow = new System.Windows.Forms.Button();
            this.btnFullScreen = new System.Windows.Forms.Button();
            this.btnConfig = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // btnWindow
            //
            this.btnWindow.Location = new System.Drawing.Point(29, 28);
            this.btnWindow.Name = "btnWindow";
            this.btnWindow.Size = new System.Drawing.Size(103, 23);
            this.btnWindow.TabIndex = 0;
            this.btnWindow.Text = "ウィンドウモード";
            this.btnWindow.UseVisualStyleBackColor = true;
            this.btnWindow.Click += new System.EventHandler(this.btnWindow_Click);
            //
            // btnFullScreen
            //
            this.btnFullScreen.Location = new System.Drawing.Point(29, 78);
            this.btnFullScreen.Name = "btnFullScreen";
            this.btnFullScreen.Size = new System.Drawing.Size(103, 23);
            this.btnFullScreen.TabIndex = 1;
            this.btnFullScreen.Text = "フルスクリーン";
            this.btnFullScreen.UseVisualStyleBackColor = true;
            this.btnFullScreen.Click += new System.EventHandler(this.btnFullScreen_Click);
            //
            // btnConfig
            //
            this.btnConfig.Location = new System.Drawing.Point(29, 131);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size(103, 23);
            this.btnConfig.TabIndex = 2;
            this.btnConfig.Text = "コンフィグ";
            this.btnConfig.UseVisualStyleBackColor = true;
            this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
            //
            // frmStartup
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(271, 196);
            this.Controls.Add(this.btnConfig);
            this.Controls.Add(this.btnFullScreen);
            this.Controls.Add(this.btnWindow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmStartup";
            this.Text = "スタートアップ";
            this.Load += new System.EventHandler(this.frmStartup_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnWindow;
        private System.Windows.Forms.Button btnFullScreen;
        private System.Windows.Forms.Button btnConfig;
    }
}

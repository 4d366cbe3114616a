/*
 * Runs a desktop mascot drawn with DxLib inside three WinForms windows. Form1 covers the primary
 * screen and hands its window to DxLib. Each MainLoop frame it fills the screen with a colour that
 * its TransparencyKey makes see-through, handles mascot dragging, advances the work, single-word
 * and toast objects, draws one sprite and flips the buffer. CommentForm lists timed messages and
 * removes expired ones, and Form2 takes typed commands with a short history and forwards them to
 * Form1's Work. Both side windows place themselves relative to Form1's Character, so each needs
 * PassForm before it is shown or re-anchored.
 */
using DxLibDLL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace MascotPlactice
{
	/// <summary>
	/// Message window: rows of importance, post time, text and a hidden lifetime in seconds, pruned
	/// periodically and draggable by polling the mouse through DxLib.
	/// </summary>
	public class CommentForm : Form
	{
		private int GraphHandle;
		/// <summary>
		/// Counts DeleteComment calls so the expiry scan runs only periodically.
		/// </summary>
		private int time;
		private bool mouseDownStartFlag;
		private int mouseDownStartX;
		private int mouseDownStartY;
		private int MouseX;
		private int MouseY;
		private int NowInput;
		private int EdgeInput;
		private int PrevInput;
		/// <summary>
		/// Drag state: 0 idle, 1 dragging; CatchMouseX/Y hold the cursor offset from the window's
		/// top-left corner at the moment of the grab.
		/// </summary>
		private int Catch;
		private int CatchMouseX;
		private int CatchMouseY;
		private Form1 form1;
		private IContainer components;
		private ListView listView1;
		private TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// With this value DeleteComment returns on calls 1 to 200, then on call 201 resets the
		/// counter and scans.
		/// </summary>
		private static readonly int DELETE_COMMENT_INTERVAL_TIME = 200;

		public CommentForm()
		{
			this.InitializeComponent();
			base.ControlBox = false;
			this.Text = "発言枠";
			this.InitializeListView();
		}

		private void CommentForm_Shown(object sender, EventArgs e)
		{
			this.SetDefaultPos();
		}

		/// <summary>
		/// Width -2 auto-sizes the content column to fill the remaining width; width 0 hides the
		/// duration column, which DeleteComment still reads.
		/// </summary>
		private void InitializeListView()
		{
			this.listView1.View = View.Details;
			this.listView1.Columns.Add("重要度");
			this.listView1.Columns.Add("時間");
			this.listView1.Columns.Add("内容");
			this.listView1.Columns.Add("持続時間");
			this.listView1.Columns[0].Width = 60;
			this.listView1.Columns[1].Width = 160;
			this.listView1.Columns[2].Width = -2;
			this.listView1.Columns[3].Width = 0;
		}

		/// <summary>
		/// Appends at index count, so sub-item order must match the columns: DeleteComment parses
		/// SubItems[1] with DateTime.Parse and SubItems[3] with int.Parse, and text that fails to
		/// parse makes that scan throw.
		/// </summary>
		public void SetComment(string importance, string postTime, string postContent, string duration)
		{
			int count = this.listView1.Items.Count;
			this.listView1.Items.Add(importance);
			this.listView1.Items[count].SubItems.Add(postTime);
			this.listView1.Items[count].SubItems.Add(postContent);
			this.listView1.Items[count].SubItems.Add(duration);
			this.listView1.Columns[2].Width = -2;
			this.listView1.Update();
			// Scrolls so the newest row is visible.
			this.listView1.EnsureVisible(count);
		}

		/// <summary>
		/// Example: a row posted at 12:00:00 with duration "120" is removed by the first scan at or
		/// after 12:02:00; a duration of "-1" never expires.
		/// </summary>
		public void DeleteComment()
		{
			this.time++;
			if (DELETE_COMMENT_INTERVAL_TIME < this.time)
			{
				this.time = 0;
			}
			else
			{
				return;
			}
			DateTime now = DateTime.Now;
			for (int i = 0; i < this.listView1.Items.Count; i++)
			{
				ListViewItem listViewItem = this.listView1.Items[i];
				ListViewItem.ListViewSubItem postTimeItem = listViewItem.SubItems[1];
				ListViewItem.ListViewSubItem durationItem = listViewItem.SubItems[3];
				DateTime postTime = DateTime.Parse(postTimeItem.Text);
				int duration = int.Parse(durationItem.Text);
				if (duration != -1 && postTime.AddSeconds(duration) <= now)
				{
					this.listView1.Items[i].Remove();
					this.listView1.Columns[2].Width = -2;
					this.listView1.Update();
					// Removing shifts the next row into index i, so the index steps back to avoid
					// skipping it.
					i--;
				}
			}
		}

		public void MainLoop()
		{
			this.MouseDrag();
			this.DeleteComment();
		}

		/// <summary>
		/// Edge detection: EdgeInput holds only the buttons newly pressed since the previous poll,
		/// so a grab starts on the frame of the press, not while a button stays held.
		/// </summary>
		private void MouseDrag()
		{
			int cursorX;
			int cursorY;
			DX.GetMousePoint(out cursorX, out cursorY);
			this.PrevInput = this.NowInput;
			this.NowInput = DX.GetMouseInput();
			this.EdgeInput = (this.NowInput & ~this.PrevInput);
			if (this.Catch == 0)
			{
				// Value 1 means the left button alone was just pressed; the hit area is the window
				// bounds widened by 30 px to the left and above.
				if (this.EdgeInput == 1 && base.DesktopBounds.X - 30 <= cursorX && cursorX <= base.DesktopBounds.X + base.DesktopBounds.Width && base.DesktopBounds.Y - 30 <= cursorY && cursorY <= base.DesktopBounds.Y + base.DesktopBounds.Height)
				{
					this.Catch = 1;
					this.CatchMouseX = cursorX - base.DesktopBounds.X;
					this.CatchMouseY = cursorY - base.DesktopBounds.Y;
				}
			}
			else
			{
				// Releasing the button, or pressing any other combination, ends the drag.
				if (this.NowInput != 1)
				{
					this.Catch = 0;
					return;
				}
				int newX = cursorX - this.CatchMouseX;
				int newY = cursorY - this.CatchMouseY;
				// Keeps the grab offset: grabbed at (10,5) from the corner with the cursor at
				// (500,300) puts the window at (490,295).
				base.SetDesktopBounds(newX, newY, base.DesktopBounds.Width, base.DesktopBounds.Height);
			}
		}

		public void PassForm(Form1 form)
		{
			this.form1 = form;
		}

		/// <summary>
		/// Places the window directly above the mascot, with its left edge at the mascot's X and
		/// its bottom edge at the mascot's Y.
		/// </summary>
		public void SetDefaultPos()
		{
			base.SetDesktopLocation(this.form1.GetCh().getX(), this.form1.GetCh().getY() - base.Height);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.listView1 = new ListView();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.tableLayoutPanel1.SuspendLayout();
			base.SuspendLayout();
			this.listView1.Dock = DockStyle.Fill;
			this.listView1.Location = new System.Drawing.Point(30, 29);
			this.listView1.Margin = new Padding(0);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(426, 207);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.666667f));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 93.33334f));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 29f));
			this.tableLayoutPanel1.Controls.Add(this.listView1, 1, 1);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 12.55061f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 87.44939f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 31f));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(486, 268);
			this.tableLayoutPanel1.TabIndex = 1;
			base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 15f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(486, 268);
			base.Controls.Add(this.tableLayoutPanel1);
			base.Name = "CommentForm";
			this.Text = "Comment";
			this.Shown += new EventHandler(this.CommentForm_Shown);
			this.tableLayoutPanel1.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
	/// <summary>
	/// Full-screen transparent host for the mascot; owns the Work and SingleWordBot instances and
	/// the per-frame rendering.
	/// </summary>
	public class Form1 : Form
	{
		private GraphMaster gm = new GraphMaster();
		private Character ch = new Character();
		private int GraphHandle;
		private int time;
		private bool mouseDownStartFlag;
		private int mouseDownStartX;
		private int mouseDownStartY;
		private int MouseX;
		private int MouseY;
		private int NowInput;
		private int EdgeInput;
		private int PrevInput;
		private int Catch;
		private int CatchMouseX;
		private int CatchMouseY;
		private int mouseDownX;
		private int mouseDownY;
		private int mouseDownTime;
		private Form2 form2;
		private CommentForm commentForm;
		private Work work;
		private SingleWordBot swb;
		// 掲示物を保持するインスタンス（リスト）を宣言
		public List<MessageToast> mtList = new List<MessageToast>();
		private SettingDataPool sdp;
		private IContainer components;

		public Form1()
		{
			this.InitializeComponent();
			base.ClientSize = new System.Drawing.Size(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
			this.Text = "DigitalNinja";
			DX.SetOutApplicationLogValidFlag(DX.FALSE);
			// The user window must be set before DxLib_Init so DxLib draws into this form.
			DX.SetUserWindow(this.Handle);
			DX.SetFullSceneAntiAliasingMode(4, 2);
			DX.DxLib_Init();
			// Drawing goes to the back buffer and becomes visible only at ScreenFlip at the end of
			// MainLoop.
			DX.SetDrawScreen(DX.DX_SCREEN_BACK);
			this.GraphHandle = DX.LoadGraph("stand001.png");
			// Start position as a fraction of the screen: on 1920x1080 the mascot starts at (1344,
			// 594).
			this.ch.setX(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width * 0.7f);
			this.ch.setY(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height * 0.55f);
			this.ch.setBX(0f);
			this.ch.setBY(0f);
			this.NowInput = 0;
			this.EdgeInput = 0;
			this.PrevInput = 0;
			this.Catch = 0;
			this.work = new Work();
			this.swb = new SingleWordBot();
		}

		public void MainLoop()
		{
			DX.ClearDrawScreen();
			this.time++;
			// Wraps the frame counter back to 0 after 1,000,000.
			if (1000000 < this.time)
			{
				this.time = 0;
			}
			// RGB(1,1,1) equals the TransparencyKey set in Form1_Shown, so this backdrop turns
			// see-through and only the sprite remains visible.
			DX.DrawBox(0, 0, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height, DX.GetColor(1, 1, 1), DX.TRUE);
			this.DragMascot();
			this.work.DoWorking();
			this.swb.DeliverySingleWord();
			// 読取用のカウンタ変数に、登録された掲示物の数をセット
			for (int i = 0; i < this.mtList.Count; i++)
			{
				// 読み取り対象の掲示物にアクセスして、カウントメソッドを起動
				this.mtList[i].TimeKeeper();
			}
			DX.CheckHitKey(DX.KEY_INPUT_ESCAPE);
			// Idle animation is shown only when there is neither a work name nor a single-word
			// mode; otherwise the first matching branch below picks the sprite.
			if (string.IsNullOrEmpty(Program.gv.form.GetWork().GetWorkName()) && string.IsNullOrEmpty(Program.gv.form.GetSWB().singleWordMode))
			{
				// 247-frame blink cycle: remainders 0–239 draw pose 0, 240–243 pose 1 and 244–246
				// pose 2; e.g. time 245 gives pose 2.
				if (0 <= this.time % 247 && this.time % 247 < 240)
				{
					DX.DrawGraph(this.ch.getX(), this.ch.getY(), this.gm.GetGraphData(ConstantWord.AnimeData.STAND, 0), DX.TRUE);
				}
				else if (240 <= this.time % 247 && this.time % 247 < 244)
				{
					DX.DrawGraph(this.ch.getX(), this.ch.getY(), this.gm.GetGraphData(ConstantWord.AnimeData.STAND, 1), DX.TRUE);
				}
				else if (244 <= this.time % 247 && this.time % 247 < 247)
				{
					DX.DrawGraph(this.ch.getX(), this.ch.getY(), this.gm.GetGraphData(ConstantWord.AnimeData.STAND, 2), DX.TRUE);
				}
			}
			else if (Program.gv.form.GetWork().GetWorkName().Equals(Work.WORKNAME_PROCESS_CHECK))
			{
				DX.DrawGraph(this.ch.getX(), this.ch.getY(), this.gm.GetGraphData(ConstantWord.AnimeData.PROCESS_CHECK, 0), DX.TRUE);
			}
			else if (Program.gv.form.GetWork().GetWorkName().Equals(Work.WORKNAME_TIME_KEEPER))
			{
				DX.DrawGraph(this.ch.getX(), this.ch.getY(), this.gm.GetGraphData(ConstantWord.AnimeData.TIME_KEEPER, 0), DX.TRUE);
			}
			else if (Program.gv.form.GetSWB().singleWordMode.Equals(SingleWordBot.SINGLE_WORD_MODE_KATON))
			{
				DX.DrawGraph(this.ch.getX(), this.ch.getY(), this.gm.GetGraphData(ConstantWord.AnimeData.SINGLE_WORD_KATON, 0), DX.TRUE);
			}
			else if (Program.gv.form.GetSWB().singleWordMode.Equals(SingleWordBot.SINGLE_WORD_MODE_HAIKU))
			{
				DX.DrawGraph(this.ch.getX(), this.ch.getY(), this.gm.GetGraphData(ConstantWord.AnimeData.SINGLE_WORD_HAIKU, 0), DX.TRUE);
			}
			else if (Program.gv.form.GetSWB().singleWordMode.Equals(SingleWordBot.SINGLE_WORD_MODE_HAIKU_MISS))
			{
				DX.DrawGraph(this.ch.getX(), this.ch.getY(), this.gm.GetGraphData(ConstantWord.AnimeData.SINGLE_WORD_HAIKU_MISS, 0), DX.TRUE);
			}
			// Reached even when no branch drew a sprite, so that frame shows only the backdrop.
			DX.ScreenFlip();
		}

		private void Form1_FormClosed(object sender, FormClosedEventArgs e)
		{
			DX.DxLib_End();
		}

		/// <summary>
		/// Border removal and the transparency key take effect once the window is shown, after
		/// which work and single-word processing start.
		/// </summary>
		private void Form1_Shown(object sender, EventArgs e)
		{
			base.FormBorderStyle = FormBorderStyle.None;
			base.TransparencyKey = System.Drawing.Color.FromArgb(1, 1, 1);
			this.GetWork().InitWork();
			this.GetSWB().StartSingleWord();
		}

		private void Form1_MouseDown(object sender, MouseEventArgs e)
		{
		}

		private void Form1_MouseUp(object sender, MouseEventArgs e)
		{
			this.mouseDownStartFlag = false;
		}

		public void PassForm(Form2 form)
		{
			this.form2 = form;
		}

		public void PassCommentForm(CommentForm form)
		{
			this.commentForm = form;
		}

		public Character GetCh()
		{
			return this.ch;
		}

		/// <summary>
		/// Same edge-detected drag as the side windows, but the hit box is the sprite rectangle
		/// from Character's position and size, and dragging moves the Character, not the window.
		/// </summary>
		private void DragMascot()
		{
			int cursorX;
			int cursorY;
			DX.GetMousePoint(out cursorX, out cursorY);
			this.PrevInput = this.NowInput;
			this.NowInput = DX.GetMouseInput();
			this.EdgeInput = (this.NowInput & ~this.PrevInput);
			if (this.Catch == 0)
			{
				if (this.EdgeInput == 1 && cursorX >= this.ch.getX() && cursorX <= this.ch.getX() + this.ch.getWidth() && cursorY >= this.ch.getY() && cursorY <= this.ch.getY() + this.ch.getHeight())
				{
					this.Catch = 1;
					this.CatchMouseX = cursorX - this.ch.getX();
					this.CatchMouseY = cursorY - this.ch.getY();
					// Records the press point and starts the hold counter on the grab frame.
					if (this.mouseDownX != cursorX)
					{
						this.mouseDownX = cursorX;
					}
					if (this.mouseDownY != cursorY)
					{
						this.mouseDownY = cursorY;
					}
					if (this.mouseDownX == cursorX && this.mouseDownY == cursorY)
					{
						this.mouseDownTime++;
					}
				}
			}
			else
			{
				if (this.NowInput != 1)
				{
					this.Catch = 0;
					this.mouseDownTime = 0;
					return;
				}
				// Counts frames while the cursor stays exactly on the press point; moving stops
				// the counting but does not reset it.
				if (this.mouseDownX == cursorX && this.mouseDownY == cursorY)
				{
					this.mouseDownTime++;
				}
				// After 15 counted frames, each further drag frame re-anchors both side windows to
				// the mascot; PassForm and PassCommentForm must have been called first.
				if (this.mouseDownTime >= 15)
				{
					this.form2.SetDefaultPos();
					this.commentForm.SetDefaultPos();
				}
				int newX = cursorX - this.CatchMouseX;
				int newY = cursorY - this.CatchMouseY;
				// Mascot follows the cursor, keeping the offset recorded at the grab.
				this.ch.setX(newX);
				this.ch.setY(newY);
			}
		}

		public Work GetWork()
		{
			return this.work;
		}

		public SingleWordBot GetSWB()
		{
			return this.swb;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			base.SuspendLayout();
			base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 15f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(292, 268);
			base.Name = "Form1";
			this.Text = "Form1";
			this.Shown += new EventHandler(this.Form1_Shown);
			this.FormClosed += new FormClosedEventHandler(this.Form1_FormClosed);
			this.MouseDown += new MouseEventHandler(this.Form1_MouseDown);
			this.MouseUp += new MouseEventHandler(this.Form1_MouseUp);
			base.ResumeLayout(false);
		}
	}
	/// <summary>
	/// Command input window: Enter or the first button submits the text to Form1's Work, the second
	/// button clears the box, and Up/Down step through recent commands.
	/// </summary>
	public class Form2 : Form
	{
		private int GraphHandle;
		private int time;
		private bool mouseDownStartFlag;
		private int mouseDownStartX;
		private int mouseDownStartY;
		private int MouseX;
		private int MouseY;
		private int NowInput;
		private int EdgeInput;
		private int PrevInput;
		private int Catch;
		private int CatchMouseX;
		private int CatchMouseY;
		/// <summary>
		/// -1 means not browsing history; otherwise this is an index into commandListHis.
		/// </summary>
		private int textHisIndex = -1;
		private List<string> commandListHis = new List<string>();
		private Form1 form1;
		private IContainer components;
		private Button button1;
		private TextBox textBox1;
		private TableLayoutPanel tableLayoutPanel1;
		private Button button2;

		public Form2()
		{
			this.InitializeComponent();
			base.ControlBox = false;
			this.Text = "疎通枠";
		}

		private void Form2_Shown(object sender, EventArgs e)
		{
			this.SetDefaultPos();
		}

		private void Form2_Click(object sender, EventArgs e)
		{
		}

		// 非アクティブにする
		private void Form2_MouseClick(object sender, MouseEventArgs e)
		{
			if (this.textBox1.Focused == true)
			{
				this.ActiveControl = null;
			}
		}

		/// <summary>
		/// Places the window under the mascot sprite with a 30 px gap.
		/// </summary>
		public void SetDefaultPos()
		{
			base.SetDesktopLocation(this.form1.GetCh().getX(), this.form1.GetCh().getY() + this.form1.GetCh().getHeight() + 30);
		}

		private void button2_Click(object sender, EventArgs e)
		{
			this.textBox1.Text = string.Empty;
		}

		private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				// Marking the key handled keeps the carriage return out of the text box.
				e.Handled = true;
				this.SetCommandListHis(this.textBox1.Text);
				this.form1.GetWork().SetCommand(this.textBox1.Text);
				this.textBox1.Text = string.Empty;
			}
		}

		public void MainLoop()
		{
			this.MouseDrag();
		}

		/// <summary>
		/// Example with history [a,b,c]: Up from -1 shows c (index 2), then b, then a, and further
		/// Up stays at a; Down steps forward, and Down at c returns to -1 and clears the box.
		/// </summary>
		private void textBox1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Up)
			{
				if (this.textHisIndex == -1 && this.commandListHis.Count > 0)
				{
					this.textHisIndex = this.commandListHis.Count - 1;
					this.textBox1.Text = this.commandListHis[this.textHisIndex];
				}
				else if (this.textHisIndex != -1 && this.commandListHis.Count > 0 && this.textHisIndex != 0)
				{
					this.textHisIndex--;
					this.textBox1.Text = this.commandListHis[this.textHisIndex];
				}
			}
			if (e.KeyData == Keys.Down)
			{
				// Checked before the -1 test: with empty history Count-1 is -1, so Down while not
				// browsing just clears the box.
				if (this.textHisIndex == this.commandListHis.Count - 1)
				{
					this.textHisIndex = -1;
					this.textBox1.Text = string.Empty;
					return;
				}
				if (this.textHisIndex == -1)
				{
					return;
				}
				if (this.textHisIndex != this.commandListHis.Count - 1 && this.commandListHis.Count > 0)
				{
					this.textHisIndex++;
					this.textBox1.Text = this.commandListHis[this.textHisIndex];
				}
			}
		}

		private void Form2_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing is cancelled and a notice is posted to the comment window for 120 seconds
			// instead.
			e.Cancel = true;
			Program.gv.commentForm.SetComment("中", DateTime.Now.ToString(), "終了する時は、拙者を閉じるか、「/exit」して欲しいでゴザル。", "120");
		}

		private void MouseDrag()
		{
			int cursorX;
			int cursorY;
			DX.GetMousePoint(out cursorX, out cursorY);
			this.PrevInput = this.NowInput;
			this.NowInput = DX.GetMouseInput();
			this.EdgeInput = (this.NowInput & ~this.PrevInput);
			if (this.Catch == 0)
			{
				// No drag starts while the text box has focus, so clicking inside it does not move
				// the window.
				if (this.EdgeInput == 1 && base.DesktopBounds.X - 30 <= cursorX && cursorX <= base.DesktopBounds.X + base.DesktopBounds.Width && base.DesktopBounds.Y - 30 <= cursorY && cursorY <= base.DesktopBounds.Y + base.DesktopBounds.Height && !this.textBox1.Focused)
				{
					this.Catch = 1;
					this.CatchMouseX = cursorX - base.DesktopBounds.X;
					this.CatchMouseY = cursorY - base.DesktopBounds.Y;
				}
			}
			else
			{
				if (this.NowInput != 1)
				{
					this.Catch = 0;
					return;
				}
				int newX = cursorX - this.CatchMouseX;
				int newY = cursorY - this.CatchMouseY;
				base.SetDesktopBounds(newX, newY, base.DesktopBounds.Width, base.DesktopBounds.Height);
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			this.SetCommandListHis(this.textBox1.Text);
			this.form1.GetWork().SetCommand(this.textBox1.Text);
			this.textBox1.Text = string.Empty;
		}

		/// <summary>
		/// Keeps at most 10 distinct commands, newest last: empty text is ignored, a new entry is
		/// appended and the oldest dropped once the count reaches 11, and a repeated entry moves to
		/// the end; browsing always resets.
		/// </summary>
		public void SetCommandListHis(string textBox1Text)
		{
			if (string.IsNullOrEmpty(textBox1Text))
			{
				return;
			}
			if (!this.commandListHis.Contains(textBox1Text))
			{
				this.commandListHis.Add(textBox1Text);
				if (this.commandListHis.Count >= 11)
				{
					this.commandListHis.Remove(this.commandListHis[0]);
				}
			}
			else
			{
				this.commandListHis.Remove(textBox1Text);
				this.commandListHis.Add(textBox1Text);
			}
			this.textHisIndex = -1;
		}

		public void PassForm(Form1 form)
		{
			this.form1 = form;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.button1 = new Button();
			this.textBox1 = new TextBox();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.button2 = new Button();
			this.tableLayoutPanel1.SuspendLayout();
			base.SuspendLayout();
			this.button1.Location = new System.Drawing.Point(283, 17);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(56, 22);
			this.button1.TabIndex = 0;
			this.button1.Text = "疎通";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			this.textBox1.Dock = DockStyle.Fill;
			this.textBox1.ImeMode = ImeMode.NoControl;
			this.textBox1.Location = new System.Drawing.Point(3, 17);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(274, 22);
			this.textBox1.TabIndex = 1;
			this.textBox1.KeyPress += new KeyPressEventHandler(this.textBox1_KeyPress);
			this.textBox1.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 81.81818f));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 18.18182f));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 28f));
			this.tableLayoutPanel1.Controls.Add(this.textBox1, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.button1, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.button2, 2, 1);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 66.66666f));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 11f));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(371, 54);
			this.tableLayoutPanel1.TabIndex = 2;
			this.button2.Location = new System.Drawing.Point(345, 17);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(20, 22);
			this.button2.TabIndex = 2;
			this.button2.Text = "×";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new EventHandler(this.button2_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 15f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(371, 54);
			base.Controls.Add(this.tableLayoutPanel1);
			base.Name = "Form2";
			this.Text = "Form2";
			this.Shown += new EventHandler(this.Form2_Shown);
			this.Click += new EventHandler(this.Form2_Click);
			this.FormClosing += new FormClosingEventHandler(this.Form2_FormClosing);
			this.MouseClick += new MouseEventHandler(this.Form2_MouseClick);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}

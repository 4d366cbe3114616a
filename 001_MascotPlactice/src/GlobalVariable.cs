namespace MascotPlactice
{
    /// <summary>
    /// The three forms and the settings, which every class reaches through Program.gv.
    /// </summary>
    public class GlobalVariable
    {
        public Form1 form;
        public Form2 form2;
        public CommentForm commentForm;
        public SettingDataPool sdp;

        public GlobalVariable()
        {
            // Showing a form can raise its Shown event at once, and Form1_Shown already reads
            // Program.gv, so it is set before any form is shown.
            Program.gv = this;
            this.sdp = new SettingDataPool();
            this.sdp.ReadSettingData();
            this.form = new Form1();
            this.form2 = new Form2();
            this.commentForm = new CommentForm();
            this.form.PassForm(this.form2);
            this.form.PassCommentForm(this.commentForm);
            this.form2.PassForm(this.form);
            this.commentForm.PassForm(this.form);
            this.form.Show();
            this.form2.Show();
            this.commentForm.Show();
        }
    }
}

/*
 * Builds the shared GlobalVariable, then runs all three forms from one main-thread loop: each
 * form's MainLoop in turn, then Application.DoEvents, until form is no longer created.
 */
using MascotPlactice;
using System;
using System.Windows.Forms;

namespace MascotPlactice
{
    static class Program
    {
        public static GlobalVariable gv;

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //初期化処理
            gv = new GlobalVariable();
            
            // 画面ごとに非同期で動かすのが大変そうだった。
            // そんな秘技みたいな事ある訳ないべ？
            while (gv.form.Created)
            {
                gv.form.MainLoop();
                gv.form2.MainLoop();
                gv.commentForm.MainLoop();
                Application.DoEvents();

                // Closing form when either commentForm or form2 lacks an active control lets
                // form.Created turn false and ends the loop.
                if (gv.commentForm.ActiveControl == null
                    || gv.form2.ActiveControl == null
                    )
                {
                    gv.form.Close();
                }

            }
        }
    }
}

/*
 * Shared constants: the play area, 320 by 480 pixels starting 160 pixels from the left, and the
 * mode numbers that MainDX's frame loop switches on through Gl.func.
 */
namespace DxConst
{
    public static class DxC
    {
        // 表示範囲
        public const int SCREEN_X = 160;
        public const int SCREEN_Y = 0;
        public const int SCREEN_W = 320;
        public const int SCREEN_H = 480;
        //モード
        public const int FUNC_GAMEINIT = 0;
        public const int FUNC_TITLE = 100;
        public const int FUNC_SELECT = 150;
        public const int FUNC_PLAYINIT = 200;
        public const int FUNC_STAGEINIT = 250;
        public const int FUNC_MAIN = 300;
        public const int FUNC_CLEAR = 400;
        public const int FUNC_GAMEOVER = 500;
        public const int FUNC_QUIT = 600;
    }
}

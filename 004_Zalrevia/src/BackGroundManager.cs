using DxLibDLL;
using DxConst;

namespace Zalrevia
{
    class BackGroundManager
    {
        public static void BackGroundDraw()
        {
            // The map is SCROLL_START + 480 pixels tall; the play area shows the 480 rows from
            // vScrollY down, so lowering vScrollY moves the ground down the screen.
            DX.DrawRectGraph(DxC.SCREEN_X, DxC.SCREEN_Y, 0, Gl.vScrollY, DxC.SCREEN_W, DxC.SCREEN_H, Gl.hMap[Gl.vStage - 1], DX.FALSE, DX.FALSE);
            if (Gl.vScrollY > 0)
            {
                Gl.vScrollY--;
            }
        }
    }
}

using DxLibDLL;
using DxConst;

namespace Zalrevia
{
    /// <summary>
    /// Left and right choose the helicopter or the fighter; the shot button takes the lit one.
    /// </summary>
    class CharacterSelect
    {
        private static int vSelect;

        public static void SelectInit()
        {
            vSelect = Gl.PLAYER_HELI;
        }
        public static void SelectMain()
        {
            int pad = DX.GetJoypadInputState(DX.DX_INPUT_KEY_PAD1);
            if ((pad & DX.PAD_INPUT_LEFT) != 0)
            {
                vSelect = Gl.PLAYER_HELI;
            }
            if ((pad & DX.PAD_INPUT_RIGHT) != 0)
            {
                vSelect = Gl.PLAYER_FIGHTER;
            }
            // Index 1 is the lit image.
            DX.DrawGraph(180, 160, Gl.hSelHeli[vSelect == Gl.PLAYER_HELI ? 1 : 0], DX.FALSE);
            DX.DrawGraph(340, 160, Gl.hSelFighter[vSelect == Gl.PLAYER_FIGHTER ? 1 : 0], DX.FALSE);
            if ((pad & Gl.conf_Shot) != 0)
            {
                Gl.oPlayer = new Player(vSelect);
                Gl.func = DxC.FUNC_PLAYINIT;
            }
        }
    }
}

/*
 * A falling pickup sprite that stores its kind and takes its image from Gl.hItem by that kind, so
 * pKind must be 0 to 4. It asks the base Sprite to move by (0, 1) on each MoveEx call.
 */
using DxLibDLL;

namespace Zalrevia
{
    class Item : Sprite
    {
        int fKind;

        public Item(int pKind, double pX, double pY, int pTopCheck = 1)
        {
            fKind = pKind;
            Handle = Gl.hItem[fKind];   //Spriteのプロパティ
            X = pX;
            Y = pY;
            TopCheck = pTopCheck;
        }

        public void MoveEx()
        {
            Move(0, 1);
        }
        //---------------------------------------------------------------
        //プロパティ
        //---------------------------------------------------------------
        public int Kind
        {
            get
            {
                return fKind;
            }
        }

    }
}

/*
 * Base for every moving object: holds a position, an image handle and that image's size. Move
 * applies a velocity, then either clamps the object inside the play area or flags it Out. With
 * Revise TRUE, all four edges clamp. With Revise off, leaving by the left, right or top sets Out
 * only when TopCheck is TRUE, while leaving by the bottom always sets it.
 */
using DxLibDLL;
using DxConst;

namespace Zalrevia
{
    class Sprite
    {
        private double fX;
        private double fY;
        private double fW;
        private double fH;
        private int fHandle;
        private int fRevise;
        private int fTopCheck;
        private int fOut;
        public double X
        {
            get { return fX; }
            set { fX = value; }
        }
        public double Y
        {
            get { return fY; }
            set { fY = value; }
        }
        public double Width
        {
            get { return fW; }
        }
        public double Height
        {
            get { return fH; }
        }
        public int Handle
        {
            get
            {
                return fHandle;
            }
            set
            {
                fHandle = value;
                int fwd;
                int fhg;
                // Width and Height are set only here, so they stay 0 until a handle is assigned.
                DX.GetGraphSize(fHandle, out fwd, out fhg);
                fW = fwd;
                fH = fhg;
            }
        }
        public int Revise
        {
            get { return fRevise; }
            set { fRevise = value; }
        }
        public int Out
        {
            get { return fOut; }
        }
        /// <summary>
        /// Out is recomputed on every call, so it reflects only the latest move. Clamping keeps X
        /// in 160 to 480 - Width and Y in 0 to 480 - Height, e.g. a 16-pixel-wide object moved to X
        /// 470 ends at 464.
        /// </summary>
        public void Move(double pVX, double pVY)
        {
            fOut = DX.FALSE;
            fX += pVX;
            fY += pVY;
            if (fX < DxC.SCREEN_X)
            {
                if (fRevise == DX.TRUE)
                {
                    fX = DxC.SCREEN_X;
                }
                else
                {
                    if (fTopCheck == DX.TRUE)
                    {
                        fOut = DX.TRUE;
                    }
                }
            }
            if (fX + fW > DxC.SCREEN_X + DxC.SCREEN_W)
            {
                if (fRevise == DX.TRUE)
                {
                    fX = DxC.SCREEN_X + DxC.SCREEN_W - fW;
                }
                else
                {
                    if (fTopCheck == DX.TRUE)
                    {
                        fOut = DX.TRUE;
                    }
                }
            }
            if (fY < DxC.SCREEN_Y)
            {
                if (fRevise == DX.TRUE)
                {
                    fY = DxC.SCREEN_Y;
                }
                else 
                {
                    if (fTopCheck == DX.TRUE)
                    {
                        fOut = DX.TRUE;
                    }
                }
            }
            if (fY + fH > DxC.SCREEN_Y + DxC.SCREEN_H)
            {
                if (fRevise == DX.TRUE)
                {
                    fY = DxC.SCREEN_Y + DxC.SCREEN_H - fH;
                }
                else
                {
                    fOut = DX.TRUE;
                }
            }
        }
        public void Draw()
        {
            // Truncates the position to whole pixels and draws with transparency on.
            DX.DrawGraph((int)fX, (int)fY, fHandle, DX.TRUE);
        }
        public int TopCheck
        {
            get { return fTopCheck; }
            set { fTopCheck = value; }
        }
    }
}

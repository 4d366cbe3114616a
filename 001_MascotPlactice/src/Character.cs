/*
 * Stores the mascot's screen position as floats and gives it back as whole pixels. The size it
 * reports is always the fixed 120 by 160.
 */
namespace MascotPlactice
{
    /// <summary>
    /// The mascot's place on the screen; its size is that of the pose images GraphMaster loads.
    /// </summary>
    public class Character
    {
        private static readonly int WIDTH = 120;
        private static readonly int HEIGHT = 160;
        private float x;
        private float y;
        private float bx;
        private float by;

        public int getX()
        {
            // The cast cuts the fraction toward zero, so x = 12.9 gives 12 and x = -0.5 gives 0.
            return (int)this.x;
        }

        public int getY()
        {
            return (int)this.y;
        }

        public void setX(float x)
        {
            this.x = x;
        }

        public void setY(float y)
        {
            this.y = y;
        }

        public void setBX(float bx)
        {
            this.bx = bx;
        }

        public void setBY(float by)
        {
            this.by = by;
        }

        public int getWidth()
        {
            return WIDTH;
        }

        public int getHeight()
        {
            return HEIGHT;
        }
    }
}

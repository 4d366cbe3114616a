using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 002_Action, run through its Main. The body of char1 (facing right) is blue, that of char6
    /// (facing left) green; back.png has its floor at y 400 and a wall from x 400 to 439.
    /// </summary>
    public class ActionTests : System.IDisposable
    {
        private static readonly MethodInfo main = Assembly.Load("Action").EntryPoint;
        private static readonly Color facingRight = Color.FromArgb(0, 0, 255);
        private static readonly Color facingLeft = Color.FromArgb(0, 160, 0);
        private int result = -1;
        private ProgramRun run;
        private Form window;

        public void Dispose()
        {
            if (run != null)
            {
                run.Dispose();
            }
        }

        private void Start()
        {
            Dispose();
            run = new ProgramRun("002_Action", () => result = (int)main.Invoke(null, null));
            window = run.DxWindow();
            run.WaitFor(() => Body(window, facingRight).Bottom == 400, "the body landing on the floor");
        }

        // The box around the pixels of the colour in the frame that the window shows.
        private static Rectangle Body(Form window, Color color)
        {
            using (Bitmap frame = ProgramRun.Frame(window))
            {
                BitmapData data = frame.LockBits(new Rectangle(Point.Empty, frame.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                int[] argb = new int[frame.Width * frame.Height];
                Marshal.Copy(data.Scan0, argb, 0, argb.Length);
                frame.UnlockBits(data);
                Rectangle box = Rectangle.Empty;
                for (int i = 0; i < argb.Length; i++)
                {
                    if (argb[i] == color.ToArgb())
                    {
                        Rectangle pixel = new Rectangle(i % frame.Width, i / frame.Width, 1, 1);
                        box = box.IsEmpty ? pixel : Rectangle.Union(box, pixel);
                    }
                }
                return box;
            }
        }

        [Fact]
        public void TheBodyFallsOntoTheBlackGroundAndStaysThere()
        {
            Start();
            Thread.Sleep(500);
            Assert.Equal(new Rectangle(16, 352, 16, 48), Body(window, facingRight));
        }

        [Fact]
        public void LeftAndRightWalkFacingTheirWayAndStopAtBlackWalls()
        {
            Start();
            ProgramRun.Press(window, Keys.Right, 2500);
            Rectangle atWall = Body(window, facingRight);
            Assert.InRange(atWall.Right, 393, 400);
            ProgramRun.Press(window, Keys.Right, 500);
            Assert.Equal(atWall, Body(window, facingRight));

            ProgramRun.Press(window, Keys.Left, 200);
            Assert.True(Body(window, facingRight).IsEmpty);
            Assert.True(Body(window, facingLeft).Right < atWall.Right);
            // Outside the image counts as black, so the left edge stops the body too.
            ProgramRun.Press(window, Keys.Left, 2500);
            Assert.Equal(0, Body(window, facingLeft).Left);
        }

        [Fact]
        public void SpaceJumpsOnlyFromTheGround()
        {
            Start();
            // Held down, Space jumps again each time the body lands, but never in the air:
            // one jump rises 10 + 9 + ... + 1 = 55 pixels.
            int highest = 352;
            ProgramRun.Key(window, Keys.Space, true);
            for (int i = 0; i < 60; i++)
            {
                highest = System.Math.Min(highest, Body(window, facingRight).Top);
            }
            Assert.InRange(highest, 352 - 55, 352 - 40);
        }

        [Fact]
        public void EscapeOrClosingTheWindowEndsIt()
        {
            Start();
            ProgramRun.Key(window, Keys.Escape, true);
            Assert.True(run.Ended());
            Assert.Equal(0, result);
            Start();
            ProgramRun.On(window, () => window.Close());
            Assert.True(run.Ended());
            Assert.Equal(0, result);
        }
    }
}

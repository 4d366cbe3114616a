// Stand-in for the DX Library's C# wrapper (DxLibDLL.DX), whose native library runs on Windows
// only. It holds the members that the programs call and does their work on Windows Forms and
// System.Drawing: one window with a back buffer, images, text files, keyboard and mouse input.
// Sound is a device: its functions hand out and take handles and play nothing.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DxLibDLL
{
    public static class DX
    {
        public const int TRUE = 1;
        public const int FALSE = 0;
        public const int DX_SCREEN_BACK = -2;
        public const int DX_INPUT_KEY_PAD1 = 0x1001;
        public const int DX_PLAYTYPE_NORMAL = 0;
        public const int DX_PLAYTYPE_BACK = 1;
        public const int DX_PLAYTYPE_LOOP = 3;

        public const int KEY_INPUT_ESCAPE = 0x01;
        public const int KEY_INPUT_RETURN = 0x1C;
        public const int KEY_INPUT_SPACE = 0x39;
        public const int KEY_INPUT_UP = 0xC8;
        public const int KEY_INPUT_LEFT = 0xCB;
        public const int KEY_INPUT_RIGHT = 0xCD;
        public const int KEY_INPUT_DOWN = 0xD0;

        public const int PAD_INPUT_DOWN = 0x1;
        public const int PAD_INPUT_LEFT = 0x2;
        public const int PAD_INPUT_RIGHT = 0x4;
        public const int PAD_INPUT_UP = 0x8;
        public const int PAD_INPUT_A = 0x10;
        public const int PAD_INPUT_B = 0x20;
        public const int PAD_INPUT_C = 0x40;
        public const int PAD_INPUT_X = 0x80;
        public const int PAD_INPUT_Y = 0x100;
        public const int PAD_INPUT_Z = 0x200;
        public const int PAD_INPUT_L = 0x400;
        public const int PAD_INPUT_R = 0x800;
        public const int PAD_INPUT_10 = 0x2000;

        // Each row is a key of the window, its KEY_INPUT_ code and the pad bit it gives.
        private static readonly int[,] keyTable =
        {
            { (int)Keys.Escape, KEY_INPUT_ESCAPE, 0 },
            { (int)Keys.Return, KEY_INPUT_RETURN, 0 },
            { (int)Keys.Space, KEY_INPUT_SPACE, PAD_INPUT_10 },
            { (int)Keys.Up, KEY_INPUT_UP, PAD_INPUT_UP },
            { (int)Keys.Left, KEY_INPUT_LEFT, PAD_INPUT_LEFT },
            { (int)Keys.Right, KEY_INPUT_RIGHT, PAD_INPUT_RIGHT },
            { (int)Keys.Down, KEY_INPUT_DOWN, PAD_INPUT_DOWN },
            { (int)Keys.Z, 0x2C, PAD_INPUT_A },
            { (int)Keys.X, 0x2D, PAD_INPUT_B },
            { (int)Keys.C, 0x2E, PAD_INPUT_C },
            { (int)Keys.A, 0x1E, PAD_INPUT_X },
            { (int)Keys.S, 0x1F, PAD_INPUT_Y },
            { (int)Keys.D, 0x20, PAD_INPUT_Z },
            { (int)Keys.Q, 0x10, PAD_INPUT_L },
            { (int)Keys.W, 0x11, PAD_INPUT_R },
        };

        private class Graph
        {
            public Bitmap Plain;
            public Bitmap Keyed;
            public Rectangle Rect;
        }

        private class SoftImage
        {
            public int Width;
            public int Height;
            public int[] Argb;
        }

        private static int graphWidth = 640;
        private static int graphHeight = 480;
        private static bool windowMode = true;
        private static string windowText = "";
        private static Form window;
        private static bool ownWindow;
        private static bool closed;
        private static Bitmap back;
        private static Bitmap front;
        private static Graphics draw;
        private static Graphics show;
        private static Color transColor = Color.Black;
        private static float[] bright = { 1f, 1f, 1f };
        private static ImageAttributes brightAttributes;
        private static readonly Font font = new Font(FontFamily.GenericSansSerif, 16, GraphicsUnit.Pixel);
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static double flipTime;
        private static readonly Random random = new Random();
        private static readonly byte[] keyState = new byte[256];
        private static readonly HashSet<Keys> keysHeld = new HashSet<Keys>();
        private static int keyPresses;
        private static bool refocus;
        private static readonly List<Graph> graphs = new List<Graph>();
        private static readonly Dictionary<int, SoftImage> softImages = new Dictionary<int, SoftImage>();
        private static readonly Dictionary<int, StreamReader> files = new Dictionary<int, StreamReader>();
        private static int lastHandle;

        //-------------------------------------------------------
        // Window
        //-------------------------------------------------------
        public static int SetOutApplicationLogValidFlag(int logFlag) { return 0; }
        /// <summary>
        /// The arguments are ignored and no anti-aliasing is set up, unlike DxLib, which applies
        /// the sample count and quality to the screen.
        /// </summary>
        public static int SetFullSceneAntiAliasingMode(int samples, int quality) { return 0; }
        /// <summary>
        /// The argument is ignored and drawing always goes to the back buffer, which shows only at
        /// ScreenFlip. DxLib instead draws to the front screen until SetDrawScreen(DX_SCREEN_BACK)
        /// is called.
        /// </summary>
        public static int SetDrawScreen(int drawScreen) { return 0; }

        public static int SetGraphMode(int width, int height, int colorBitDepth)
        {
            // colorBitDepth is ignored here and the buffers are always 32-bit bitmaps, whereas
            // DxLib sets up the colour depth asked for.
            graphWidth = width;
            graphHeight = height;
            return 0;
        }

        public static int ChangeWindowMode(int flag)
        {
            windowMode = flag == TRUE;
            return 0;
        }

        public static int SetMainWindowText(string text)
        {
            windowText = text;
            if (window != null && ownWindow)
            {
                window.Text = text;
            }
            return 0;
        }

        public static int SetWindowText(string text)
        {
            return SetMainWindowText(text);
        }

        // DxLib_Init then draws into this form instead of opening a window of its own.
        public static int SetUserWindow(IntPtr windowHandle)
        {
            window = (Form)Control.FromHandle(windowHandle);
            return 0;
        }

        public static int DxLib_Init()
        {
            try
            {
                ownWindow = window == null;
                if (ownWindow)
                {
                    window = new Form();
                    window.Text = windowText;
                    window.MaximizeBox = false;
                    if (windowMode)
                    {
                        window.FormBorderStyle = FormBorderStyle.FixedSingle;
                        window.ClientSize = new Size(graphWidth, graphHeight);
                    }
                    else
                    {
                        window.FormBorderStyle = FormBorderStyle.None;
                        window.StartPosition = FormStartPosition.Manual;
                        window.Bounds = Screen.PrimaryScreen.Bounds;
                    }
                }
                else
                {
                    graphWidth = window.ClientSize.Width;
                    graphHeight = window.ClientSize.Height;
                }
                back = new Bitmap(graphWidth, graphHeight);
                front = new Bitmap(graphWidth, graphHeight);
                draw = Graphics.FromImage(back);
                show = Graphics.FromImage(front);
                show.CompositingMode = CompositingMode.SourceCopy;
                window.BackgroundImage = front;
                // Full screen stretches the buffer over the screen; a window shows it as it is.
                window.BackgroundImageLayout = (ownWindow && !windowMode) ? ImageLayout.Stretch : ImageLayout.None;
                window.KeyDown += OnKeyDown;
                window.KeyUp += OnKeyUp;
                window.LostFocus += OnLostFocus;
                window.FormClosed += OnClosed;
                closed = false;
                ClearDrawScreen();
                if (ownWindow)
                {
                    window.Show();
                }
                return 0;
            }
            catch (Exception)
            {
                window = null;
                return -1;
            }
        }

        public static int DxLib_End()
        {
            if (window == null)
            {
                return -1;
            }
            window.KeyDown -= OnKeyDown;
            window.KeyUp -= OnKeyUp;
            window.LostFocus -= OnLostFocus;
            window.FormClosed -= OnClosed;
            if (ownWindow)
            {
                window.Dispose();
            }
            else
            {
                window.BackgroundImage = null;
            }
            draw.Dispose();
            show.Dispose();
            back.Dispose();
            front.Dispose();
            window = null;
            graphWidth = 640;
            graphHeight = 480;
            windowMode = true;
            windowText = "";
            transColor = Color.Black;
            SetDrawBright(255, 255, 255);
            keysHeld.Clear();
            Array.Clear(keyState, 0, keyState.Length);
            return 0;
        }

        // Pumps the window's messages; -1 once the window is closed. Back from a dialog, which
        // holds the game loop while it is open, the window takes the keyboard again.
        public static int ProcessMessage()
        {
            Application.DoEvents();
            if (refocus && window != null && !closed)
            {
                refocus = false;
                window.Focus();
            }
            return (window == null || closed) ? -1 : 0;
        }

        private static void OnClosed(object sender, FormClosedEventArgs e)
        {
            closed = true;
        }

        //-------------------------------------------------------
        // Drawing
        //-------------------------------------------------------
        public static uint GetColor(int red, int green, int blue)
        {
            return (uint)((red << 16) | (green << 8) | blue);
        }

        public static int ClearDrawScreen()
        {
            draw.Clear(Color.Black);
            return 0;
        }

        // Shows the back buffer in the window, then waits until 1/60 s has passed since the last
        // flip, as a display's vertical sync does.
        public static int ScreenFlip()
        {
            if (window == null)
            {
                return -1;
            }
            show.DrawImageUnscaled(back, 0, 0);
            if (!closed)
            {
                window.Invalidate();
                window.Update();
            }
            double now = clock.Elapsed.TotalMilliseconds;
            flipTime = Math.Max(flipTime + 1000.0 / 60, now);
            Thread.Sleep((int)(flipTime - now));
            return 0;
        }

        // Darkens what is drawn after it; 255 for each is full brightness.
        public static int SetDrawBright(int redBright, int greenBright, int blueBright)
        {
            bright = new float[] { redBright / 255f, greenBright / 255f, blueBright / 255f };
            brightAttributes = null;
            if (redBright != 255 || greenBright != 255 || blueBright != 255)
            {
                ColorMatrix matrix = new ColorMatrix();
                matrix.Matrix00 = bright[0];
                matrix.Matrix11 = bright[1];
                matrix.Matrix22 = bright[2];
                brightAttributes = new ImageAttributes();
                brightAttributes.SetColorMatrix(matrix);
            }
            return 0;
        }

        private static Color ToColor(uint color)
        {
            return Color.FromArgb((int)(((color >> 16) & 0xFF) * bright[0]),
                (int)(((color >> 8) & 0xFF) * bright[1]),
                (int)((color & 0xFF) * bright[2]));
        }

        public static int DrawBox(int x1, int y1, int x2, int y2, uint color, int fillFlag)
        {
            if (fillFlag == TRUE)
            {
                using (SolidBrush brush = new SolidBrush(ToColor(color)))
                {
                    draw.FillRectangle(brush, x1, y1, x2 - x1, y2 - y1);
                }
            }
            else
            {
                using (Pen pen = new Pen(ToColor(color)))
                {
                    draw.DrawRectangle(pen, x1, y1, x2 - x1 - 1, y2 - y1 - 1);
                }
            }
            return 0;
        }

        public static int DrawString(int x, int y, string text, uint color)
        {
            using (SolidBrush brush = new SolidBrush(ToColor(color)))
            {
                draw.DrawString(text, font, brush, x, y);
            }
            return 0;
        }

        public static int GetDrawStringWidth(string text, int length)
        {
            return (int)draw.MeasureString(text.Substring(0, length), font).Width;
        }

        public static int DrawGraph(int x, int y, int grHandle, int transFlag)
        {
            Graph graph = FindGraph(grHandle);
            if (graph == null)
            {
                return -1;
            }
            return DrawRectGraph(x, y, 0, 0, graph.Rect.Width, graph.Rect.Height, grHandle, transFlag, FALSE);
        }

        // Draws the part of the image that starts at (srcX, srcY).
        public static int DrawRectGraph(int destX, int destY, int srcX, int srcY, int width, int height, int grHandle, int transFlag, int turnFlag)
        {
            Graph graph = FindGraph(grHandle);
            if (graph == null)
            {
                return -1;
            }
            Bitmap image = transFlag == TRUE ? graph.Keyed : graph.Plain;
            Rectangle dest = new Rectangle(destX, destY, width, height);
            draw.DrawImage(image, dest, graph.Rect.X + srcX, graph.Rect.Y + srcY, width, height, GraphicsUnit.Pixel, brightAttributes);
            return 0;
        }

        //-------------------------------------------------------
        // Images
        //-------------------------------------------------------
        public static int SetTransColor(int red, int green, int blue)
        {
            transColor = Color.FromArgb(red, green, blue);
            return 0;
        }

        public static int LoadGraph(string fileName)
        {
            Bitmap image = LoadBitmap(fileName);
            if (image == null)
            {
                return -1;
            }
            return AddGraph(image, KeyOut(image), new Rectangle(Point.Empty, image.Size));
        }

        // Cuts the image into allNum pieces, xNum to a row, and puts their handles from the
        // element passed by handleBuf on.
        public static unsafe int LoadDivGraph(string fileName, int allNum, int xNum, int yNum, int width, int height, out int handleBuf)
        {
            handleBuf = -1;
            Bitmap image = LoadBitmap(fileName);
            Bitmap keyed = image == null ? null : KeyOut(image);
            fixed (int* handles = &handleBuf)
            {
                for (int i = 0; i < allNum; i++)
                {
                    handles[i] = image == null ? -1 : AddGraph(image, keyed, new Rectangle(i % xNum * width, i / xNum * height, width, height));
                }
            }
            return image == null ? -1 : 0;
        }

        // Loads the image and draws it at once.
        public static int LoadGraphScreen(int x, int y, string fileName, int transFlag)
        {
            int grHandle = LoadGraph(fileName);
            if (grHandle == -1)
            {
                return -1;
            }
            DrawGraph(x, y, grHandle, transFlag);
            graphs[grHandle].Plain.Dispose();
            graphs[grHandle].Keyed.Dispose();
            graphs[grHandle] = null;
            return 0;
        }

        public static int GetGraphSize(int grHandle, out int width, out int height)
        {
            Graph graph = FindGraph(grHandle);
            width = graph == null ? 0 : graph.Rect.Width;
            height = graph == null ? 0 : graph.Rect.Height;
            return graph == null ? -1 : 0;
        }

        public static int LoadSoftImage(string fileName)
        {
            Bitmap image = LoadBitmap(fileName);
            if (image == null)
            {
                return -1;
            }
            SoftImage soft = new SoftImage();
            soft.Width = image.Width;
            soft.Height = image.Height;
            soft.Argb = Pixels(image, ImageLockMode.ReadOnly, null);
            image.Dispose();
            softImages[++lastHandle] = soft;
            return lastHandle;
        }

        // Outside the image the colour is all 0 and the result -1.
        public static int GetPixelSoftImage(int siHandle, int x, int y, out int red, out int green, out int blue, out int alpha)
        {
            red = green = blue = alpha = 0;
            SoftImage soft;
            if (!softImages.TryGetValue(siHandle, out soft) || x < 0 || y < 0 || x >= soft.Width || y >= soft.Height)
            {
                return -1;
            }
            int argb = soft.Argb[y * soft.Width + x];
            alpha = (argb >> 24) & 0xFF;
            red = (argb >> 16) & 0xFF;
            green = (argb >> 8) & 0xFF;
            blue = argb & 0xFF;
            return 0;
        }

        public static int DeleteSoftImage(int siHandle)
        {
            return softImages.Remove(siHandle) ? 0 : -1;
        }

        private static Graph FindGraph(int grHandle)
        {
            return (grHandle < 0 || grHandle >= graphs.Count) ? null : graphs[grHandle];
        }

        private static int AddGraph(Bitmap plain, Bitmap keyed, Rectangle rect)
        {
            Graph graph = new Graph();
            graph.Plain = plain;
            graph.Keyed = keyed;
            graph.Rect = rect;
            graphs.Add(graph);
            return graphs.Count - 1;
        }

        private static Bitmap LoadBitmap(string fileName)
        {
            string path = FilePath(fileName);
            if (!File.Exists(path))
            {
                return null;
            }
            using (Bitmap file = new Bitmap(path))
            {
                return new Bitmap(file);
            }
        }

        // A copy of the image where the colour that SetTransColor gave is left out.
        private static Bitmap KeyOut(Bitmap image)
        {
            Bitmap keyed = new Bitmap(image);
            int trans = transColor.ToArgb() & 0xFFFFFF;
            Pixels(keyed, ImageLockMode.ReadWrite, argb =>
            {
                for (int i = 0; i < argb.Length; i++)
                {
                    if ((argb[i] & 0xFFFFFF) == trans)
                    {
                        argb[i] = 0;
                    }
                }
            });
            return keyed;
        }

        private static int[] Pixels(Bitmap image, ImageLockMode mode, Action<int[]> change)
        {
            BitmapData data = image.LockBits(new Rectangle(Point.Empty, image.Size), mode, PixelFormat.Format32bppArgb);
            int[] argb = new int[image.Width * image.Height];
            Marshal.Copy(data.Scan0, argb, 0, argb.Length);
            if (change != null)
            {
                change(argb);
                Marshal.Copy(argb, 0, data.Scan0, argb.Length);
            }
            image.UnlockBits(data);
            return argb;
        }

        //-------------------------------------------------------
        // Files
        //-------------------------------------------------------
        // Paths written with backslashes open on any system.
        private static string FilePath(string fileName)
        {
            return fileName.Replace('\\', Path.DirectorySeparatorChar);
        }

        public static int FileRead_open(string filePath)
        {
            try
            {
                files[++lastHandle] = new StreamReader(FilePath(filePath), Encoding.UTF8);
                return lastHandle;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        // Puts the next line, without its end, into buffer; -1 at the end of the file.
        public static int FileRead_gets(StringBuilder buffer, int bufferSize, int fileHandle)
        {
            StreamReader reader;
            string line = files.TryGetValue(fileHandle, out reader) ? reader.ReadLine() : null;
            if (line == null)
            {
                return -1;
            }
            buffer.Length = 0;
            buffer.Append(line);
            return line.Length;
        }

        public static int FileRead_close(int fileHandle)
        {
            StreamReader reader;
            if (!files.TryGetValue(fileHandle, out reader))
            {
                return -1;
            }
            reader.Dispose();
            files.Remove(fileHandle);
            return 0;
        }

        //-------------------------------------------------------
        // Input
        //-------------------------------------------------------
        private static void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (keysHeld.Add(e.KeyCode))
            {
                keyPresses++;
            }
            SetKey(e.KeyCode, 1);
        }

        private static void OnKeyUp(object sender, KeyEventArgs e)
        {
            keysHeld.Remove(e.KeyCode);
            SetKey(e.KeyCode, 0);
        }

        // The keys held are let go when the window loses the focus, as their releases go elsewhere.
        private static void OnLostFocus(object sender, EventArgs e)
        {
            keysHeld.Clear();
            Array.Clear(keyState, 0, keyState.Length);
            refocus = true;
        }

        private static void SetKey(Keys key, byte state)
        {
            for (int i = 0; i < keyTable.GetLength(0); i++)
            {
                if (keyTable[i, 0] == (int)key)
                {
                    keyState[keyTable[i, 1]] = state;
                }
            }
        }

        public static int CheckHitKey(int keyCode)
        {
            // Only keys listed in keyTable ever read 1 in this stub, while DxLib's CheckHitKey
            // sees every key on the keyboard.
            return keyState[keyCode];
        }

        // Fills 256 entries, from the element passed by stateBuf on, with 1 for each key held.
        public static unsafe int GetHitKeyStateAll(out byte stateBuf)
        {
            stateBuf = 0;
            fixed (byte* state = &stateBuf)
            {
                // As with CheckHitKey, only the keyTable keys are ever set; every other entry
                // stays 0.
                Marshal.Copy(keyState, 0, (IntPtr)state, keyState.Length);
            }
            return 0;
        }

        public static int GetJoypadInputState(int inputType)
        {
            // inputType is ignored and only the keyboard is read through keyTable. DxLib also
            // reads joypads, and with DX_INPUT_KEY_PAD1 it merges the first pad with the keys.
            int pad = 0;
            for (int i = 0; i < keyTable.GetLength(0); i++)
            {
                if (keyState[keyTable[i, 1]] != 0)
                {
                    pad |= keyTable[i, 2];
                }
            }
            return pad;
        }

        // Waits until a key is pressed, or the window is closed.
        public static int WaitKey()
        {
            int presses = keyPresses;
            while (keyPresses == presses && ProcessMessage() == 0)
            {
                Thread.Sleep(1);
            }
            return 0;
        }

        // The mouse position in the window's client coordinates.
        public static int GetMousePoint(out int x, out int y)
        {
            Point point = window == null ? Control.MousePosition : window.PointToClient(Control.MousePosition);
            x = point.X;
            y = point.Y;
            return 0;
        }

        // 1 while the left button is down.
        public static int GetMouseInput()
        {
            // Only the left button is reported, whereas DxLib also sets bits for the right and
            // middle buttons.
            return (Control.MouseButtons & MouseButtons.Left) != 0 ? 1 : 0;
        }

        public static int WaitTimer(int waitTime)
        {
            Thread.Sleep(waitTime);
            return 0;
        }

        // 0 to randMax, both included.
        public static int GetRand(int randMax)
        {
            return random.Next(randMax + 1);
        }

        //-------------------------------------------------------
        // Sound: a device, so nothing is played.
        //-------------------------------------------------------
        public static int LoadSoundMem(string fileName)
        {
            return File.Exists(FilePath(fileName)) ? ++lastHandle : -1;
        }

        public static int PlaySoundMem(int soundHandle, int playType)
        {
            // Any handle other than -1 succeeds here, even one never loaded, where DxLib returns
            // -1 for a handle it does not hold. playType is ignored.
            return soundHandle == -1 ? -1 : 0;
        }

        public static int StopSoundMem(int soundHandle)
        {
            return soundHandle == -1 ? -1 : 0;
        }

        public static int PlayMusic(string fileName, int playType)
        {
            // Returns at once for every playType, while DxLib's DX_PLAYTYPE_NORMAL does not return
            // until the music has finished.
            return File.Exists(FilePath(fileName)) ? 0 : -1;
        }

        public static int StopMusic()
        {
            return 0;
        }

        public static int PlaySoundFile(string fileName, int playType)
        {
            return File.Exists(FilePath(fileName)) ? 0 : -1;
        }
    }
}

/*
 * Runs a small windowed platformer loop with DxLib. Each frame draws a background, moves a sprite
 * left or right with the arrow keys, applies gravity and lets Space jump. Walls and floors are any
 * pure black pixel in back.png, read from a CPU-side soft image while a separate graph copy is
 * drawn. Sideways moves and falls are limited by scanning those pixels around the sprite's box
 * (columns x+16 to x+31, body rows y+16 to y+62, feet at y+64) before the position changes.
 */
using System;

namespace Action {
    static class Program {
        static int Main() {
            int x = 0;
            int y = 0;
            int dy = 0;
            int r, g, b, a;
            // dir remembers the last facing so the idle branch draws the matching sprite: 6 draws
            // batu1 (left) and 1 draws hako (right). stop is the sideways step, 8 pixels when
            // nothing blocks.
            int dir = 1;
            int stop = 8;
            DxLibDLL.DX.ChangeWindowMode(DxLibDLL.DX.TRUE);
            if (DxLibDLL.DX.DxLib_Init() == -1) return -1;
            // Set before the LoadGraph calls so pure red in the loaded images is drawn
            // transparent.
            DxLibDLL.DX.SetTransColor(255, 0, 0);
            // The soft image serves only pixel lookups; the graph of the same file is what gets
            // drawn.
            int softback = DxLibDLL.DX.LoadSoftImage("back.png");
            int back = DxLibDLL.DX.LoadGraph("back.png");
            int hako = DxLibDLL.DX.LoadGraph("char1.png");
            int batu1 = DxLibDLL.DX.LoadGraph("char6.png");
            while (true) {
                DxLibDLL.DX.ClearDrawScreen();
                DxLibDLL.DX.DrawGraph(0, 0, back, DxLibDLL.DX.FALSE);
                if (DxLibDLL.DX.CheckHitKey(DxLibDLL.DX.KEY_INPUT_LEFT) == 1) {
                    // Scans 7 columns stepping left from x+15 over the body rows. stop ends as the
                    // nearest column index that holds a black pixel, or 8 if none. For example,
                    // black first at l=3 moves x by 3, leaving the sprite flush against the wall.
                    for (int l = 0; l < 7; l++) {
                        for (int k = 16; k < 16 + 47; k++) {
                            DxLibDLL.DX.GetPixelSoftImage(softback, x - 1 + 16 - l, y + k, out r, out g, out b, out a);
                            if (l == 0 & r == 0 & g == 0 & b == 0) {
                                stop = 0;
                            } else if (stop > l & r == 0 & g == 0 & b == 0) {
                                stop = l;
                            } else if (stop > l)
                                stop = 8;
                        }
                    }
                    x -= stop;
                    stop = 8;
                    dir = 6;
                    DxLibDLL.DX.DrawGraph(x, y, batu1, DxLibDLL.DX.TRUE);
                } else if (DxLibDLL.DX.CheckHitKey(DxLibDLL.DX.KEY_INPUT_RIGHT) == 1) {
                    // This mirrors the left scan, checking columns x+32 to x+38.
                    for (int i = 0; i < 7; i++) {
                        for (int j = 16; j < 16 + 47; j++) {
                            DxLibDLL.DX.GetPixelSoftImage(softback, x + 48 - 16 + i, y + j, out r, out g, out b, out a);
                            if (i == 0 & r == 0 & g == 0 & b == 0) {
                                stop = 0;
                            } else if (stop > i & r == 0 & g == 0 & b == 0) {
                                stop = i;
                            } else if (stop > i)
                                stop = 8;
                        }
                    }
                    x += stop;
                    stop = 8;
                    dir = 1;
                    DxLibDLL.DX.DrawGraph(x, y, hako, DxLibDLL.DX.TRUE);
                } else {
                    if (dir == 6) DxLibDLL.DX.DrawGraph(x, y, batu1, DxLibDLL.DX.TRUE);
                    if (dir == 1) DxLibDLL.DX.DrawGraph(x, y, hako, DxLibDLL.DX.TRUE);
                }
                // dy is upward speed. Positive values rise, and each frame dy drops by 1, so falls
                // speed up.
                y -= dy;
                dy -= 1;
                // Looks down from the row under the feet across the foot columns. Black at j=0
                // means the sprite is standing, so dy becomes 0. Black j rows down while falling
                // faster than j clamps dy to -j. For example, dy=-5 with floor at j=3 gives dy=-3,
                // and the next frame lands exactly on it.
                for (int j = 0; j < 480; j++) {
                    for (int i = 16; i < 32; i++) {
                        DxLibDLL.DX.GetPixelSoftImage(softback, x + i, y + 16 + 48 + j, out r, out g, out b, out a);
                        if (j == 0 & r == 0 & g == 0 & b == 0) {
                            dy = 0;
                        } else if (dy * (-1) > j & r == 0 & g == 0 & b == 0) {
                            dy = -j;
                        }
                    }
                }

                // Jumping needs Space held and at least one foot column on black at y+64. The dy
                // of 10 takes effect at the next frame's y -= dy.
                for (int i = 16; i < 32; i++) {
                    DxLibDLL.DX.GetPixelSoftImage(softback, x + i, y + 16 + 48, out r, out g, out b, out a);
                    if (DxLibDLL.DX.CheckHitKey(DxLibDLL.DX.KEY_INPUT_SPACE) == 1 & r == 0 & g == 0 & b == 0) {
                        dy = 10;
                        break;
                    }
                }
                DxLibDLL.DX.ScreenFlip();
                // Paces the loop at roughly 20 ms per frame plus the frame's own work.
                DxLibDLL.DX.WaitTimer(20);
                if (DxLibDLL.DX.ProcessMessage() == -1) break;
                if (DxLibDLL.DX.CheckHitKey(DxLibDLL.DX.KEY_INPUT_ESCAPE) == 1) break;
            }
            DxLibDLL.DX.DxLib_End();
            DxLibDLL.DX.DeleteSoftImage(softback);
            return 0;
        }
    }
}

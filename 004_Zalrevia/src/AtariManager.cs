/*
 * Runs the frame's hit checks over the shared Gl arrays, where an empty slot is null and a used
 * shot, bullet or item is removed by nulling its slot. HitCheckMain calls the four passes in a
 * fixed order. A bullet that finishes the player leaves Gl.oPlayer null, so the later passes skip
 * the player for the rest of the frame. HitBox is the common overlap test: HitPlayer narrows it to
 * a small box at the player's centre, and item pickup uses the player's whole box.
 */
using DxLibDLL;

namespace Zalrevia
{
    /// <summary>
    /// Hit checks, run after every object has moved: shots against enemies, then bullets and air
    /// enemies against the player's small hit box, then the player against items.
    /// </summary>
    class AtariManager
    {
        public static void HitCheckMain()
        {
            ShotToEnemy();
            BalletToPlayer();
            EnemyToPlayer();
            ItemToPlayer();
        }
        /// <summary>
        /// Whether the box from (pX1, pY1) to (pX2, pY2) overlaps the sprite.
        /// </summary>
        public static bool HitBox(double pX1, double pY1, double pX2, double pY2, Sprite pObj)
        {
            // Edges are exclusive, so boxes that only touch do not overlap. For example, a box
            // from x 0 to 10 against a sprite at X 10 gives pObj.X < pX2 as false.
            return pX1 < pObj.X + pObj.Width && pObj.X < pX2 && pY1 < pObj.Y + pObj.Height && pObj.Y < pY2;
        }
        public static void EnemyDamage(int pId, int pDam)
        {
            Gl.oEnemy[pId].HP -= pDam;
            // HP at or below zero erases the enemy, so an enemy with 1 HP hit for 1 goes at once.
            if (Gl.oEnemy[pId].HP <= 0)
            {
                EnemyManager.EraseEnemy(pId);
            }
        }
        private static void ShotToEnemy()
        {
            for (int i = 0; i < Gl.SHOTS_MAX; i++)
            {
                // The null test in the condition ends the inner loop once the shot is used, so one
                // shot damages at most one enemy.
                for (int j = 0; j < Gl.ENEMIES_MAX && Gl.oShot[i] != null; j++)
                {
                    Shot oShot = Gl.oShot[i];
                    if (Gl.oEnemy[j] != null && HitBox(oShot.X, oShot.Y, oShot.X + oShot.Width, oShot.Y + oShot.Height, Gl.oEnemy[j]))
                    {
                        // The shot is nulled before the damage is dealt, which is what stops the
                        // inner loop on its next test.
                        Gl.oShot[i] = null;
                        EnemyDamage(j, 1);
                    }
                }
            }
        }
        // The player's hit box is the 4 by 4 box at its centre that DrawHit shows.
        private static bool HitPlayer(Sprite pObj)
        {
            if (Gl.oPlayer == null)
            {
                return false;
            }
            // With X 100 and Width 32, wX is 100 + 16 - 2 = 114, so the box spans 114 to 118. The
            // int cast drops any fraction.
            double wX = (int)(Gl.oPlayer.X + Gl.oPlayer.Width / 2 - 2);
            double wY = (int)(Gl.oPlayer.Y + Gl.oPlayer.Height / 2 - 2);
            return HitBox(wX, wY, wX + 4, wY + 4, pObj);
        }
        private static void PlayerHit()
        {
            // The player is removed only when HitProcess returns DX.TRUE; the vanish effect is
            // made at its position before Gl.oPlayer is cleared. Any other result leaves the
            // player in play.
            if (PlayerManager.HitProcess() == DX.TRUE)
            {
                VanishManager.PlayerVanishMake((int)Gl.oPlayer.X, (int)Gl.oPlayer.Y);
                // Once this is null, HitPlayer returns false, so any remaining bullets and enemies
                // this frame pass through.
                Gl.oPlayer = null;
            }
        }
        private static void BalletToPlayer()
        {
            for (int i = 0; i < Gl.BALLETS_MAX; i++)
            {
                if (Gl.oBallet[i] != null && HitPlayer(Gl.oBallet[i]))
                {
                    // The bullet is used up even when the hit does not remove the player.
                    Gl.oBallet[i] = null;
                    PlayerHit();
                }
            }
        }
        private static void EnemyToPlayer()
        {
            for (int i = 0; i < Gl.ENEMIES_MAX; i++)
            {
                // Only enemies with the air attribute can hit the player. The enemy is left in
                // place, so it can hit again on a later frame.
                if (Gl.oEnemy[i] != null && Gl.oEnemy[i].ATTR == Gl.ATTR_AIR && HitPlayer(Gl.oEnemy[i]))
                {
                    PlayerHit();
                }
            }
        }
        private static void ItemToPlayer()
        {
            // The null test in the condition stops pickup when an earlier pass has removed the
            // player.
            for (int i = 0; i < Gl.ITEMS_MAX && Gl.oPlayer != null; i++)
            {
                Player oPlayer = Gl.oPlayer;
                // Items test against the player's whole box, not the 4 by 4 box of HitPlayer.
                if (Gl.oItem[i] != null && HitBox(oPlayer.X, oPlayer.Y, oPlayer.X + oPlayer.Width, oPlayer.Y + oPlayer.Height, Gl.oItem[i]))
                {
                    ItemManager.ItemGet(Gl.oItem[i].Kind);
                    Gl.oItem[i] = null;
                }
            }
        }
    }
}

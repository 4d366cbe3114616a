namespace Zalrevia
{
    /// <summary>
    /// The boss's explosion: Vanish's animation drawn with the boss explosion images.
    /// </summary>
    class BossExplode : Vanish
    {
        public BossExplode(double pX, double pY) : base(pX, pY)
        {
            aGraph = Gl.hBossExplode;
        }
    }
}

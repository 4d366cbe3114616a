using System;

namespace Fenlalor
{
    /// <summary>
    /// Entry point; the shop choice from the start menu is passed straight into the story.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            GameMain gameMain = new GameMain();
            Int32 nSelectShop;
            gameMain.StartMenu(out nSelectShop);
            gameMain.MainStory(nSelectShop);
        }
    }
}

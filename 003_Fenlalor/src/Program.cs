using System;

namespace Fenlalor
{
    /// <summary>
    /// Entry point; the scene number from the start menu is passed straight into the story.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            GameMain gameMain = new GameMain();
            Int32 nSceneNo;
            gameMain.StartMenu(out nSceneNo);
            gameMain.MainStory(nSceneNo);
        }
    }
}

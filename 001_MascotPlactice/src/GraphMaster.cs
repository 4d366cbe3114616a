/*
 * Maps each pose name to the DX Library handles of its frames and returns the handle for one pose
 * and frame. The dictionary is filled on the first GetGraphData call, so no image is loaded until
 * a handle is first asked for. Every later call is only a lookup.
 */
using DxLibDLL;
using System.Collections.Generic;

namespace MascotPlactice
{
    /// <summary>
    /// The mascot's images for each ConstantWord.AnimeData pose. They are loaded on the first call,
    /// once Form1 has started the DX Library.
    /// </summary>
    public class GraphMaster
    {
        private Dictionary<string, int[]> graphData;

        public int GetGraphData(string pose, int index)
        {
            // Every pose is loaded on the first call, whichever pose was asked for.
            if (this.graphData == null)
            {
                this.graphData = new Dictionary<string, int[]>();
                this.graphData.Add(ConstantWord.AnimeData.STAND, new int[] { DX.LoadGraph("stand001.png"), DX.LoadGraph("stand002.png"), DX.LoadGraph("stand003.png") });
                this.graphData.Add(ConstantWord.AnimeData.PROCESS_CHECK, new int[] { DX.LoadGraph("process_check.png") });
                this.graphData.Add(ConstantWord.AnimeData.TIME_KEEPER, new int[] { DX.LoadGraph("time_keeper.png") });
                this.graphData.Add(ConstantWord.AnimeData.SINGLE_WORD_KATON, new int[] { DX.LoadGraph("katon.png") });
                this.graphData.Add(ConstantWord.AnimeData.SINGLE_WORD_HAIKU, new int[] { DX.LoadGraph("haiku.png") });
                this.graphData.Add(ConstantWord.AnimeData.SINGLE_WORD_HAIKU_MISS, new int[] { DX.LoadGraph("haiku_miss.png") });
            }
            // A pose name that is not a key throws KeyNotFoundException. An index past the pose's
            // frames throws IndexOutOfRangeException: STAND has frames 0 to 2, every other pose
            // only frame 0. A file that fails to load stays in the array as whatever handle
            // LoadGraph returned for it.
            return this.graphData[pose][index];
        }
    }
}

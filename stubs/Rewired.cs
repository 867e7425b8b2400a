// Stand-in for Rewired, the input plug-in: the host hands each player one frame's input as a line
// of text, the ids of the buttons pressed this frame and `id=value` for the axes held ("1=1 2").
using System.Collections.Generic;
using System.Globalization;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();

        public class PlayerHelper
        {
            readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

            public Player GetPlayer(int playerId) =>
                byId.TryGetValue(playerId, out var player) ? player : byId[playerId] = new Player();
        }
    }

    public class Player
    {
        readonly HashSet<int> buttons = new HashSet<int>();
        readonly Dictionary<int, float> axes = new Dictionary<int, float>();

        public void SetInput(string line)
        {
            buttons.Clear();
            axes.Clear();
            foreach (var part in line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
            {
                var pair = part.Split('=');
                if (pair.Length == 2)
                    axes[int.Parse(pair[0])] = float.Parse(pair[1], CultureInfo.InvariantCulture);
                else
                    buttons.Add(int.Parse(part));
            }
        }

        public bool GetButtonDown(int actionId) => buttons.Contains(actionId);
        public float GetAxis(int actionId) => axes.TryGetValue(actionId, out var value) ? value : 0;
    }
}

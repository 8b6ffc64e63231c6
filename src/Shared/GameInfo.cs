/*
 * Progress holder for one game: the total level count is fixed at construction, while cleared
 * levels, earned stars and the is_set flag are filled in by other code.
 */
using Flow;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MonoGame.Extended.Shapes;
using MonoGame.Extended.TextureAtlases;
using Environment = System.Environment;

namespace Shared
{
    class GameInfo
    {
        public int clearedLevels;
        public int totalLevels;
        public int earned_stars;
        public bool is_set;

        public GameInfo(int total_levels)
        {
            totalLevels = total_levels;
        }
    }
}

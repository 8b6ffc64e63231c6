using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Flow;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Shared;
using Xunit;

namespace PipePuzzle.Tests
{
    /// <summary>
    /// One game for the whole run (the game's screens are singletons), made as Activity1.OnCreate
    /// makes it, stepped frame by frame, touched through the Android stand-in's touch feeder and
    /// answered through Console.In. Run under Xvfb with an 800x480 screen.
    /// </summary>
    public class GameFixture
    {
        public readonly Start Game;
        public readonly StringWriter Output = new StringWriter();
        public readonly string Home;

        public GameFixture()
        {
            Home = Path.Combine(Path.GetTempPath(), "pipepuzzle-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", Home);
            Console.SetOut(Output);
            Answer("");

            // Activity1.OnCreate, short of Run(), which would block.
            Activity1 activity = new Activity1();
            Activity1._instance = activity;
            new DatabaseHelperClass().CreateDatabase();
            Game = new Start();
            activity.SetContentView(null);
            Step(3);
        }

        public ScreenManager Screens
        {
            get { return ScreenManager._instance; }
        }

        public GameScreen Current
        {
            get { return ScreenManager.updateableGameScreen; }
        }

        /// <summary>
        /// One frame as DesktopGL's run loop makes it: first the work other threads left for the
        /// game thread (LoadingScreen loads textures on a worker thread), then a tick.
        /// </summary>
        public void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                runQueued.Invoke(null, null);
                Game.RunOneFrame();
            }
        }

        private static readonly MethodInfo runQueued = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading")
            .GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);

        /// <summary>Steps until the condition holds, at most the given frames.</summary>
        public bool StepUntil(Func<bool> done, int frames = 150)
        {
            for (int i = 0; i < frames && !done(); i++)
            {
                Step();
            }
            return done();
        }

        /// <summary>The lines the next dialogs read from standard input.</summary>
        public void Answer(string lines)
        {
            Console.SetIn(new StringReader(lines));
        }

        /// <summary>What the program printed since the last call.</summary>
        public string Said()
        {
            string text = Output.ToString();
            Output.GetStringBuilder().Clear();
            return text;
        }

        /// <summary>The 800x480 window pillarboxes the 480x800 virtual screen at scale 0.6.</summary>
        public static Vector2 Window(float x, float y)
        {
            return new Vector2(256 + x * 0.6f, y * 0.6f);
        }

        public void Touch(TouchLocationState state, float x, float y)
        {
            Activity1._instance.Touch.Feed(state, Window(x, y));
            Step();
        }

        /// <summary>A tap at a virtual point, then the frames a button's press animation takes.</summary>
        public void Tap(float x, float y, int frames = 12)
        {
            Touch(TouchLocationState.Pressed, x, y);
            Touch(TouchLocationState.Released, x, y);
            Step(frames);
        }

        public void Show(GameScreen screen)
        {
            Screens.setCurrentScreen(screen);
            Step();
        }

        /// <summary>A fresh database and the game's own state read back from it, on the main menu.</summary>
        public void Reset()
        {
            Answer("");
            Step();
            File.Delete(Path.Combine(Home, "Documents", "shared.sqlite"));
            new DatabaseHelperClass().CreateDatabase();
            Screens.GetAdStatus();
            Show(GamesSelectScreen.Instance);
            GamesSelectScreen.Instance.Initialize();
            Said();
        }

        /// <summary>From a fresh start into a level of the first (Regular) pack, as a player gets there.</summary>
        public void OpenLevel(int level)
        {
            Reset();
            Tap(240, 500);
            StepUntil(() => Current == CastlePage.Instance);
            if (level > 1)
            {
                CastlePage.Instance.packages[0].opened_levels = level;
            }
            Tap(240, 216);
            StepUntil(() => Current == LevelPage.Instance);
            for (int page = 0; page < (level - 1) / 30; page++)
            {
                Tap(455, 400, 20);
            }
            int cell = (level - 1) % 30;
            Tap(95 + (cell % 5) * 72, 210 + (cell / 5) * 80);
            StepUntil(() => Current == GamePlay.Instance);
        }

        public Vector2 Cell(int row, int col)
        {
            float size = GamePlay.Instance.grid_size;
            return new Vector2(col * size + size / 2, GamePlay.Instance.upper_gap + row * size + size / 2);
        }

        /// <summary>Drags a finger through the cells, one frame a cell, and lifts it.</summary>
        public void Drag(IList<Point> cells)
        {
            for (int i = 0; i < cells.Count; i++)
            {
                Vector2 at = Cell(cells[i].X, cells[i].Y);
                Touch(i == 0 ? TouchLocationState.Pressed : TouchLocationState.Moved, at.X, at.Y);
            }
            Vector2 last = Cell(cells[cells.Count - 1].X, cells[cells.Count - 1].Y);
            Touch(TouchLocationState.Released, last.X, last.Y);
        }

        /// <summary>Draws every pair's path of a solution found for the board on screen.</summary>
        public void SolveBoard()
        {
            foreach (List<Point> path in Solver.Solve(GamePlay.Instance))
            {
                Drag(path);
            }
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}

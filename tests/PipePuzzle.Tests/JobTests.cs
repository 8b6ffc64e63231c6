/*
 * Drives the game through the shared GameFixture as a player would. Most tests reset the game or
 * open a level, tap points on the 480x800 virtual screen, and step frames until a screen becomes
 * current. They then check the screen objects and the rows read back from SQLite. Dialog answers
 * are queued with Answer before the tap that opens the dialog. Printed output is read with Said,
 * which also empties it. All tests share one game and its singleton screens, so a test that
 * changes the web proxy or the ad priority restores it in finally. The first test instead launches
 * the built program as its own process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Flow;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Shared;
using Xunit;

namespace PipePuzzle.Tests
{
    /// <summary>One test a job, played as a player plays it.</summary>
    [Collection("game")]
    public class JobTests
    {
        /// <summary>
        /// The one shared game from the "game" collection; its state carries over between tests, so
        /// each test that uses it starts with Reset or OpenLevel.
        /// </summary>
        private readonly GameFixture game;

        public JobTests(GameFixture fixture)
        {
            game = fixture;
        }

        /// <summary>
        /// Each call builds a new helper and reads the common info row, so the asserts see what the
        /// game stored, not what a screen holds in memory.
        /// </summary>
        private tblInfo Info()
        {
            return new DatabaseHelperClass().ReadCommonInfo();
        }

        /// <summary>
        /// Single throws when no row, or more than one row, has that name, so a missing or
        /// duplicated pack fails right here.
        /// </summary>
        private tblPackageInfo Package(string name)
        {
            return new DatabaseHelperClass().ReadPackageInformation().Single(p => p.PackageName == name);
        }

        [Fact]
        public void Start_CreatesTheDatabaseCountsTheLaunchAndTheMenuOffersTheServersNewerVersion()
        {
            // The built program, started as the README starts it, with its own home folder and
            // the version-server stand-in as its proxy.
            string home = Path.Combine(Path.GetTempPath(), "pipepuzzle-start-" + Guid.NewGuid().ToString("N"));
            // The Documents folder is made beforehand, as the fixture does for its own home; a new
            // folder means the program sees its first launch.
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            string said;
            using (VersionServer server = new VersionServer("Pipe Puzzle#4#1#600"))
            {
                ProcessStartInfo start = new ProcessStartInfo("dotnet", "PipePuzzle.dll")
                {
                    WorkingDirectory = AppContext.BaseDirectory,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                };
                // HOME points the database at the new folder, and http_proxy routes the program's
                // version request through the local server.
                start.Environment["HOME"] = home;
                start.Environment["http_proxy"] = server.Address;
                using (Process program = Process.Start(start))
                {
                    // Read until the dialog or the end of output; the kill ends the reading at the latest.
                    Task<string> reading = Task.Run(() =>
                    {
                        string text = "", line;
                        // The condition is tested before each read, so reading stops once the text
                        // holds the dialog title, or when ReadLine returns null at the end of
                        // output.
                        while (!text.Contains("Update Available") && (line = program.StandardOutput.ReadLine()) != null)
                        {
                            text += line + "\n";
                        }
                        return text;
                    });
                    // Wait returns false after 60 seconds instead of throwing; Kill then ends the
                    // output, so a ReadLine still waiting returns null and Result below returns.
                    reading.Wait(TimeSpan.FromSeconds(60));
                    program.Kill();
                    program.WaitForExit();
                    said = reading.Result;
                }
            }

            Assert.Contains("Dialog: Update Available", said);
            using (SQLite.SQLiteConnection stored = new SQLite.SQLiteConnection(Path.Combine(home, "Documents", "shared.sqlite")))
            {
                // A first launch leaves seven pack rows, three tblNewInfo rows, no level results,
                // and a launch count of "1".
                Assert.Equal(7, stored.Table<tblPackageInfo>().Count());
                Assert.Equal(3, stored.Table<tblNewInfo>().Count());
                Assert.Equal(0, stored.Table<tblLevelInfo>().Count());
                Assert.Equal("1", stored.Table<tblInfo>().Single().Launch);
            }
        }

        [Fact]
        public void Play_OpensThePackListThroughTheLoadingScreenAndBackGoesToTheMenu()
        {
            game.Reset();
            // The release is followed by 8 frames for the button; StepUntil then waits out the
            // loading screen.
            game.Tap(240, 500, 8);
            Assert.True(game.StepUntil(() => game.Current == CastlePage.Instance));

            List<PackageInfo> packs = CastlePage.Instance.packages;
            // Packs keep their stored order: only Regular is open at first, and every later pack
            // has a price that the locked-pack test buys against.
            Assert.Equal(new[] { "Regular", "Size 5 Mania", "Size 6 Mania", "Size 7 Mania", "Size 8 Mania", "Size 9 Mania", "Regular 2" }, packs.Select(p => p.package_name));
            Assert.Equal(new[] { true, false, false, false, false, false, false }, packs.Select(p => p.is_open));
            Assert.Equal(new[] { 0, 100, 200, 300, 400, 500, 750 }, packs.Select(p => p.price));

            // A drag scrolls the list up: the first row then sits under the header and a tap there
            // no longer opens it.
            game.Touch(TouchLocationState.Pressed, 240, 600);
            // Seven moves of 40 pixels, from 560 up to 320, plus the press at 600 and the release
            // at 300, drag the list up by 300 pixels.
            for (int y = 560; y >= 300; y -= 40)
            {
                game.Touch(TouchLocationState.Moved, 240, y);
            }
            game.Touch(TouchLocationState.Released, 240, 300);
            // The 15 frames let a button animation finish; the pack list must still be current.
            game.Tap(240, 216, 15);
            Assert.Same(CastlePage.Instance, game.Current);

            // (45, 77) is the back arrow in the header, used on the level page as well.
            game.Tap(45, 77);
            Assert.Same(GamesSelectScreen.Instance, game.Current);
        }

        [Fact]
        public void OpenPack_ShowsTheLevelGridWithLocksAndTurnsPages()
        {
            game.Reset();
            // Level 1 was cleared before, with two stars in 7 moves: the page shows the stored result.
            new DatabaseHelperClass().Insert(new tblLevelInfo("Regular", 1, 7, 2));
            game.Tap(240, 500, 8);
            game.StepUntil(() => game.Current == CastlePage.Instance);
            game.Tap(240, 216);
            Assert.Same(LevelPage.Instance, game.Current);
            Assert.Equal(1, LevelPage.actualLevel);
            Assert.Equal(new[] { 2, 7 }, new[] { LevelPage.Instance.stars[0], LevelPage.Instance.best_moves[0] });

            // Level 2 is locked: a tap on it opens nothing.
            game.Tap(167, 210);
            Assert.Same(LevelPage.Instance, game.Current);

            // The arrow slides to page 2, whose first cell is level 31.
            game.Tap(460, 400, 20);
            // calculateLevel is set from the tapped cell even though level 31 is locked: 30 cells
            // a page, so page 2 starts at 30 + 1.
            game.Tap(95, 210, 2);
            Assert.Equal(31, LevelPage.Instance.calculateLevel);

            // A flick to the right goes back to page 1.
            game.Touch(TouchLocationState.Pressed, 100, 400);
            game.Touch(TouchLocationState.Moved, 250, 400);
            game.Touch(TouchLocationState.Released, 400, 400);
            game.Step(20);
            game.Tap(95, 210, 2);
            Assert.Equal(1, LevelPage.Instance.calculateLevel);

            game.Tap(45, 77);
            Assert.Same(CastlePage.Instance, game.Current);
        }

        [Fact]
        public void PlayLevel_LoadsTheBoardAndDrawsAPipeBetweenTwoDots()
        {
            game.OpenLevel(1);
            GamePlay board = GamePlay.Instance;
            // The first line of Levels/regular.txt.
            Assert.Equal(5, board.rows);
            Assert.Equal(5, board.cols);
            Assert.Equal(5, board._list_of_flow_pairs.Count);
            // Dots are stored in game_matrix, indexed [row, column], as "Fixed_" plus their
            // number.
            Assert.Equal("Fixed_1", board.game_matrix[0, 2]);

            // The last pair's path turns all four ways, so each direction of a drag is tried.
            List<Point> path = Solver.Solve(board).Last();
            FlowPair pair = board._list_of_flow_pairs.Values.Last();
            // Zip pairs each cell with the next one, so b - a is one step; four distinct steps
            // mean up, down, left and right all occur.
            Assert.Equal(4, path.Zip(path.Skip(1), (a, b) => b - a).Distinct().Count());
            game.Drag(path);

            Assert.True(pair.Is_Flow_End_Connected());
            Assert.Equal(path.Count, pair._list_of_line.Count);
            // Skip(1) and Take(Count - 2) leave out the path's two ends, which remain dots; every
            // cell between them holds the pair's flow index as text.
            foreach (Point cell in path.Skip(1).Take(path.Count - 2))
            {
                Assert.Equal(pair.flow_index.ToString(), board.game_matrix[cell.X, cell.Y]);
            }
            // One continuous drag counts as one move.
            Assert.Equal(1, board.moves);
            // pipe_percent is private and read by reflection: the share of board cells covered by
            // pipe, e.g. a 7-cell path on 5x5 gives 7 × 100 / 25 = 28, compared to 3 decimals.
            float pipe = (float)typeof(GamePlay).GetField("pipe_percent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(board);
            Assert.Equal(path.Count * 100f / (board.rows * board.cols), pipe, 3);
        }

        [Fact]
        public void FinishLevel_SavesStarsAndBestMovesOpensTheNextLevelAndShowsTheSummary()
        {
            game.OpenLevel(1);
            // SolveBoard drags once per pair, so the pair count is the move count it makes, and
            // that earns three stars.
            int pairs = GamePlay.Instance._list_of_flow_pairs.Count;
            game.SolveBoard();
            Assert.True(game.StepUntil(() => game.Current == GameSummary.Instance));

            Assert.Equal(3, GamePlay.Instance.stars);
            tblLevelInfo saved = new DatabaseHelperClass().ReadLevelInformation().Single(l => l.PackageName == "Regular" && l.Level == 1);
            Assert.Equal(pairs, saved.BestMoves);
            Assert.Equal(3, saved.Star);
            // Clearing level 1 raises the pack's opened levels from 1 to 2.
            Assert.Equal(2, Package("Regular").OpenedLevels);

            // Back leaves the summary for the level page (its Next button: the rate prompt test).
            game.Screens.onBackKey();
            Assert.Same(LevelPage.Instance, game.Current);
        }

        [Fact]
        public void BottomButtons_StepBetweenOpenedLevelsRestartAndSkipForFiftyCoins()
        {
            // (170, 690) and (310, 690) are the previous and next buttons in the bottom bar;
            // CastlePage.GamePlayLevel is the level on the board.
            game.OpenLevel(2);
            game.Tap(170, 690);
            Assert.Equal(1, CastlePage.GamePlayLevel);
            game.Tap(310, 690);
            Assert.Equal(2, CastlePage.GamePlayLevel);
            // Next is grey on the newest level.
            game.Tap(310, 690);
            Assert.Equal(2, CastlePage.GamePlayLevel);

            // After one pair is drawn, the restart button (240, 690) clears every line and the
            // move count.
            game.Drag(Solver.Solve(GamePlay.Instance)[0]);
            game.Tap(240, 690);
            Assert.All(GamePlay.Instance._list_of_flow_pairs.Values, p => Assert.Empty(p._list_of_line));
            Assert.Equal(0, GamePlay.Instance.moves);

            // Fifty coins is exactly the skip price, so the skip leaves 0; the answer "1" accepts
            // the SKIP LEVEL dialog.
            game.Screens.UpdateCoins(50);
            game.Answer("1\n");
            game.Tap(440, 690);
            Assert.Contains("SKIP LEVEL", game.Said());
            Assert.Equal(0, game.Screens.TotalCoins);
            // The skip moves play to level 3 and opens it, both in memory and in the stored pack.
            Assert.Equal(3, CastlePage.GamePlayLevel);
            Assert.Equal(3, Package("Regular").OpenedLevels);
            Assert.Equal("0", Info().TotalCoin);

            // (40, 690) is the pause button, which shows MessageBox.
            game.Tap(40, 690);
            Assert.Same(MessageBox.Instance, game.Current);
        }

        [Fact]
        public void PauseMenu_ResumesOpensSettingsClosesAndGoesToTheMainMenu()
        {
            game.OpenLevel(1);
            game.Tap(40, 690);
            Assert.Same(MessageBox.Instance, game.Current);
            // Pause box buttons by height: 336 resumes, 423 goes to the main menu, 510 opens
            // settings; (420, 265) closes the box.
            game.Tap(240, 336);
            Assert.Same(GamePlay.Instance, game.Current);

            game.Tap(40, 690);
            game.Tap(240, 510);
            Assert.Same(SettingScreen.Instance, game.Current);
            // (438, 255) closes settings and returns to the screen that opened them: here the
            // board, later the menu.
            game.Tap(438, 255);
            Assert.Same(GamePlay.Instance, game.Current);

            game.Tap(40, 690);
            game.Tap(420, 265);
            Assert.Same(GamePlay.Instance, game.Current);

            game.Tap(40, 690);
            game.Tap(240, 423);
            Assert.Same(GamesSelectScreen.Instance, game.Current);
        }

        [Fact]
        public void Settings_TogglesAndSavesSoundAndMusicAndTheRateButtonOpensTheStore()
        {
            game.Reset();
            // (77, 705) is the settings button on the main menu.
            game.Tap(77, 705);
            Assert.Same(SettingScreen.Instance, game.Current);

            // Each tap flips one setting and writes it at once; settingArray holds sound and then
            // music, and the second pair of taps brings both back to "0".
            game.Tap(310, 333, 2);
            game.Tap(310, 403, 2);
            Assert.Equal(new[] { 1, 1 }, game.Screens.settingArray.Take(2));
            Assert.Equal("1", Info().Sound);
            Assert.Equal("1", Info().Music);
            game.Tap(310, 333, 2);
            Assert.Equal("0", Info().Sound);
            game.Tap(310, 403, 2);
            Assert.Equal("0", Info().Music);

            // (240, 475) is the rate button: it prints the store link and stores Review as "1".
            game.Tap(240, 475, 2);
            Assert.Contains("market://details?id=", game.Said());
            Assert.Equal("1", Info().Review);

            game.Tap(438, 255);
            Assert.Same(GamesSelectScreen.Instance, game.Current);
        }

        [Fact]
        public void LockedPack_OpensAfterTheHundredthLevelOrForItsPriceOrSaysNotEnoughCoins()
        {
            // Clearing level 100 of Regular opens the next pack.
            game.OpenLevel(100);
            // "1" answers the Congratulation dialog shown when the next pack opens.
            game.Answer("1\n");
            game.SolveBoard();
            Assert.True(game.StepUntil(() => game.Current == GameSummary.Instance));
            Assert.Contains("Dialog: Congratulation", game.Said());
            Assert.True(Package("Size 5 Mania").IsOpen);
            Assert.True(CastlePage.Instance.packages[1].is_open);

            // The first back key leaves the summary for the level page, the second goes on to the
            // pack list.
            game.Screens.onBackKey();
            game.Screens.onBackKey();
            Assert.Same(CastlePage.Instance, game.Current);
            // Exactly the next locked pack's price, so the purchase lands on the price boundary.
            game.Screens.UpdateCoins(200);
            // Each of the two dialogs the purchase shows is answered with "1".
            game.Answer("1\n1\n");
            // (240, 466) is the row of Size 6 Mania, priced 200; (240, 591) below is Size 7 Mania.
            game.Tap(240, 466, 2);
            Assert.Contains("Package Unlocked", game.Said());
            Assert.True(Package("Size 6 Mania").IsOpen);
            Assert.True(CastlePage.Instance.packages[2].is_open);
            Assert.Equal("0", Info().TotalCoin);

            game.Answer("1\n1\n");
            // With 0 coins the 300-coin Size 7 Mania stays locked and the total stays 0.
            game.Tap(240, 591, 2);
            Assert.Contains("Not Enough Coins", game.Said());
            Assert.False(Package("Size 7 Mania").IsOpen);
            Assert.Equal(0, game.Screens.TotalCoins);
        }

        [Fact]
        public void FreeCoins_AVideoGivesTenCoinsThatFlyToTheCounter()
        {
            game.OpenLevel(1);
            int before = game.Screens.TotalCoins;
            // (370, 40) is the free-coins button in the header; the video it plays ends at once
            // and adds 10 coins, both in memory and stored.
            game.Tap(370, 40);
            Assert.Contains("video shown", game.Said());
            Assert.Equal(before + 10, game.Screens.TotalCoins);
            Assert.Equal((before + 10).ToString(), Info().TotalCoin);
            // The reward starts ten coin sprites that fly one by one; once the list is empty the
            // counter shows the new total.
            Assert.Equal(10, game.Screens._coin_reward._coins.Count);
            Assert.True(game.StepUntil(() => game.Screens._coin_reward._coins.Count == 0));
            Assert.Equal(before + 10, game.Screens._coin_reward.coinCount);

            // A skipped video gives nothing, drops the pending reward and restores full screen.
            ScreenManager.free_coins = true;
            // Set to 0 first, so the assert below can see the listener set the full-screen flags
            // again.
            Activity1._instance.Window.DecorView.SystemUiVisibility = 0;
            // The listener is called directly with Skipped, because Show only ever reports
            // Completed.
            new UnityAdListener().OnUnityAdsFinish("rewardedVideo", Com.Unity3d.Ads.UnityAds.FinishState.Skipped);
            Assert.False(ScreenManager.free_coins);
            Assert.NotEqual(0, (int)Activity1._instance.Window.DecorView.SystemUiVisibility);
            Assert.Equal(before + 10, game.Screens.TotalCoins);
        }

        [Fact]
        public void ShopAndRemoveAds_EndUnpaidWithNotPurchased()
        {
            game.Reset();
            // (403, 705) opens the coin shop; (375, 143) is its first item and (425, 48) its close
            // button.
            game.Tap(403, 705);
            Assert.Same(BuyCoinsScreen.Instance, game.Current);
            game.Answer("1\n");
            game.Tap(375, 143);
            Assert.Contains("Not Purchased", game.Said());
            game.Tap(425, 48);
            Assert.Same(GamesSelectScreen.Instance, game.Current);

            game.Answer("1\n");
            // (240, 705) is remove ads on the main menu; unpaid, ads stay on in memory and
            // EnableAds stays "0".
            game.Tap(240, 705);
            Assert.Contains("Not Purchased", game.Said());
            Assert.Equal("0", Info().TotalCoin);
            Assert.Equal("0", Info().EnableAds);
            Assert.True(AdManager.is_enable_ads);
        }

        [Fact]
        public void RatePrompt_OnTheTwentiethLevelRateNowUnlocksAllPacksOnReturn()
        {
            // Clearing level 19 leads to level 20; (120, 540) is the summary's Next button.
            game.OpenLevel(19);
            game.SolveBoard();
            game.StepUntil(() => game.Current == GameSummary.Instance);
            // "1" accepts Rate Pipe Puzzle, and the empty second line answers Review Reward.
            game.Answer("1\n\n");
            game.Tap(120, 540);
            game.Step(2);
            string said = game.Said();
            Assert.Contains("Rate Pipe Puzzle", said);
            Assert.Contains("Review Reward", said);
            Assert.All(new DatabaseHelperClass().ReadPackageInformation(), p => Assert.True(p.IsOpen));
            Assert.All(CastlePage.Instance.packages, p => Assert.True(p.is_open));
        }

        [Fact]
        public void VersionCheck_ANewerVersionOffersTheUpdateAndTheServersNetworkPlaysTheVideo()
        {
            // Saved so finally can restore it for the other tests that run in the same process.
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            using (VersionServer server = new VersionServer("Pipe Puzzle#4#2#600"))
            {
                try
                {
                    // The game's request goes through WebRequest, so the default proxy sends it to
                    // the local version server.
                    WebRequest.DefaultWebProxy = new WebProxy(server.Address);
                    game.Reset();
                    game.Answer("1\n");
                    // A fresh requester: the one the game made at start may still await its own
                    // reply, and its callback reads the request field a second call replaces.
                    new AdRequest(game.Screens, "").RequestAd();
                    string said = "";
                    // Said empties on each read, so the text is gathered frame by frame until the
                    // store link is started.
                    Assert.True(game.StepUntil(() => (said += game.Said()).Contains("StartActivity")));
                    Assert.Contains("Update Available", said);
                    Assert.Contains("market://details?id=", said);
                    // The server's reply picked Unity.
                    Assert.Equal(ScreenManager.AdPriority.Unity, game.Screens.adPriority);

                    game.OpenLevel(1);
                    // Google's video is ready too, so only the server's choice sends it to Unity.
                    Assert.True(SpinWait.SpinUntil(() => game.Screens.IsRewardLoaded(), 5000));
                    game.Tap(370, 40);
                    Assert.Contains("Unity Ads: video shown (rewardedVideo)", game.Said());
                }
                finally
                {
                    WebRequest.DefaultWebProxy = proxy;
                    // Back to Google, the value the other tests expect.
                    game.Screens.adPriority = ScreenManager.AdPriority.Google;
                }
            }
        }

        [Fact]
        public void Ads_BannerFollowsTheScreenInterstitialOnTheThirdLevelUnityOnTheNinth()
        {
            game.Reset();
            game.Tap(403, 705);
            // Opening the shop hides the banner and closing it shows the banner again; each time
            // Said holds exactly that one line.
            Assert.Equal("Google ads: banner hidden (YOUR_ADMOB_BANNER_UNIT_ID)\n", game.Said());
            game.Tap(425, 48);
            Assert.Equal("Google ads: banner shown (YOUR_ADMOB_BANNER_UNIT_ID)\n", game.Said());

            // Level 3 asks for an interstitial; loaded, it still waits out level 2 for level 3.
            game.OpenLevel(3);
            Assert.True(SpinWait.SpinUntil(() => game.Screens.Is_Interstitial_Loaded(), 5000));
            // Back to level 2, so the first summary is level 2's and must show no ad.
            game.Tap(170, 690);
            game.SolveBoard();
            Assert.True(game.StepUntil(() => game.Current == GameSummary.Instance));
            string said = game.Said();
            Assert.DoesNotContain("interstitial", said);
            Assert.DoesNotContain("video shown", said);

            // Next opens level 3, whose finish shows the loaded interstitial.
            game.Tap(120, 540);
            Assert.Equal(3, CastlePage.GamePlayLevel);
            game.SolveBoard();
            Assert.True(game.StepUntil(() => game.Current == GameSummary.Instance));
            Assert.Contains("interstitial ad shown", game.Said());

            game.OpenLevel(9);
            game.Step(40);
            game.SolveBoard();
            Assert.True(game.StepUntil(() => game.Current == GameSummary.Instance));
            // Level 9's finish shows a Unity video under the placement "video", not the rewarded
            // one.
            Assert.Contains("Unity Ads: video shown (video)", game.Said());
        }

        [Fact]
        public void BackKey_AsksBeforeLeavingTheMenuAndStepsBackElsewhere()
        {
            game.Reset();
            // "2" declines the exit dialog, so the menu stays.
            game.Answer("2\n");
            game.Screens.onBackKey();
            Assert.Contains("Do you want to exit ?", game.Said());
            Assert.Same(GamesSelectScreen.Instance, game.Current);

            // Yes ends the game; the fixture's game cancels that at its next frame and goes on.
            bool exiting = false;
            EventHandler<ExitingEventArgs> leave = (sender, args) => { exiting = true; args.Cancel = true; };
            game.Game.Exiting += leave;
            game.Answer("1\n");
            game.Screens.onBackKey();
            game.Step();
            // Removed right after that frame, so no later exit is cancelled or counted.
            game.Game.Exiting -= leave;
            Assert.True(exiting);

            game.OpenLevel(1);
            // In a level the first back key opens the pause box and the second closes it.
            game.Screens.onBackKey();
            Assert.Same(MessageBox.Instance, game.Current);
            game.Screens.onBackKey();
            Assert.Same(GamePlay.Instance, game.Current);

            // The level page is shown directly; the back key leaves it for the pack list, then the
            // menu.
            game.Show(LevelPage.Instance);
            game.Screens.onBackKey();
            Assert.Same(CastlePage.Instance, game.Current);
            game.Screens.onBackKey();
            Assert.Same(GamesSelectScreen.Instance, game.Current);
        }
    }
}

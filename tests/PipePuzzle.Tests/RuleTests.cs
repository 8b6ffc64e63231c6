/*
 * Tests the rules under the screens. Boards are laid straight into GamePlay through LevelMatrix,
 * flows are drawn by calling FlowPair.Drag with a row and column, and results are read from
 * game_matrix, the pairs' line lists, the database and dialog output. Like JobTests it shares the
 * fixture's one game, so most tests first reset it or open a level, and they restore any global
 * they change: web proxy, ad priority, refresh count, billing flag. The sprite sheets and level
 * files are checked straight from disk. The version reply test runs its own small HTTP server on a
 * loopback port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Flow;
using Microsoft.Xna.Framework;
using Shared;
using Shared.Helpers;
using SpriteReader;
using Xunit;

namespace PipePuzzle.Tests
{
    /// <summary>The rules, branches and error paths the jobs rest on, one test a rule group.</summary>
    [Collection("game")]
    public class RuleTests
    {
        private readonly GameFixture game;

        /// <summary>
        /// The twelve colour suffixes a flow may get, one for each of the at most twelve pairs a
        /// level file holds.
        /// </summary>
        private static readonly string[] Colours = { "_blue", "_yellow", "_green", "_orange", "_pink", "_purple", "_skyblue", "_white", "_gray", "_mud", "_color1", "_red" };

        public RuleTests(GameFixture fixture)
        {
            game = fixture;
        }

        private static DatabaseHelperClass Db()
        {
            return new DatabaseHelperClass();
        }

        private static tblPackageInfo StoredPack(string name)
        {
            return Db().ReadPackageInformation().Single(p => p.PackageName == name);
        }

        /// <summary>Lays a board as GamePlay.ReInitialize does: pairs cleared, then LevelMatrix.</summary>
        private static GamePlay Lay(int[,] board)
        {
            GamePlay play = GamePlay.Instance;
            play._list_of_flow_pairs.Clear();
            LevelMatrix.Instance.Level(board);
            return play;
        }

        /// <summary>
        /// Takes row and column pairs in one flat list, so the count must be even; e.g. Drag(one,
        /// 1, 2, 1, 1) drags to (1,2) and then to (1,1).
        /// </summary>
        private static void Drag(FlowPair pair, params int[] rowCols)
        {
            for (int i = 0; i < rowCols.Length; i += 2)
            {
                pair.Drag(rowCols[i], rowCols[i + 1]);
            }
        }

        /// <summary>
        /// Flattens the line to row, col, row, col, so asserts can compare it with an int array.
        /// </summary>
        private static int[] Line(FlowPair pair)
        {
            return pair._list_of_line.SelectMany(c => new[] { c.row, c.col }).ToArray();
        }

        [Fact]
        public void Drag_StartsAtEitherDotStepsToNeighboursTrimsOnBacktrackAndCutsOtherFlows()
        {
            game.Reset();
            // Pair 1 has dots at (0,0) and (0,3), pair 2 at (2,0) and (2,3); rows 1 and 3 are
            // empty.
            GamePlay play = Lay(new int[,] { { 1, 0, 0, 1 }, { 0, 0, 0, 0 }, { 2, 0, 0, 2 }, { 0, 0, 0, 0 } });
            FlowPair one = play._list_of_flow_pairs["1"], two = play._list_of_flow_pairs["2"];

            // A line starts only on a dot; here the second one, so the first becomes the target.
            one.Drag(1, 1);
            Assert.Empty(one._list_of_line);
            one.Drag(0, 3);
            Assert.Equal(new[] { 0, 3 }, Line(one));
            // final_row and final_col are the dot the line must reach.
            Assert.Equal(new[] { 0, 0 }, new[] { one.final_row, one.final_col });

            // A cell that is not a neighbour of the line's end is refused.
            one.Drag(1, 1);
            Assert.Equal(new[] { 0, 3 }, Line(one));
            Assert.Equal("Blank", play.game_matrix[1, 1]);

            // Another flow's dot is refused too.
            one.Drag(1, 3);
            one.Drag(2, 3);
            // (2,3) is pair 2's dot, so the line stays at two cells.
            Assert.Equal(new[] { 0, 3, 1, 3 }, Line(one));

            // Two more steps along row 1 reach (1,1), which the matrix now marks with the flow's
            // number.
            Drag(one, 1, 2, 1, 1);
            Assert.Equal("1", play.game_matrix[1, 1]);

            // Going back onto an earlier cell trims the line there and frees the cells after it.
            one.Drag(1, 3);
            Assert.Equal(new[] { 0, 3, 1, 3 }, Line(one));
            Assert.Equal("Blank", play.game_matrix[1, 2]);
            Assert.Equal("Blank", play.game_matrix[1, 1]);

            // Entering a cell of another flow cuts that flow at the cell.
            Drag(two, 2, 0, 1, 0, 1, 1, 1, 2);
            Assert.Equal("2", play.game_matrix[1, 2]);
            // Pair 1 stepping into (1,2) takes the cell and cuts pair 2 back to the cells before
            // it.
            one.Drag(1, 2);
            Assert.Equal(new[] { 0, 3, 1, 3, 1, 2 }, Line(one));
            Assert.Equal(new[] { 2, 0, 1, 0, 1, 1 }, Line(two));
            Assert.Equal("1", play.game_matrix[1, 2]);
            // Stepping on to (1,1) cuts pair 2 again, down to its two cells ending at (1,0).
            one.Drag(1, 1);
            Assert.Equal(new[] { 2, 0, 1, 0 }, Line(two));
            Assert.Equal("1", play.game_matrix[1, 1]);

            // Reaching the target dot from a cell not next to it restarts the line from that dot,
            // and the cells of the dropped line are free again.
            one.Drag(0, 0);
            Assert.Equal(new[] { 0, 0 }, Line(one));
            // The line now starts at (0,0), so the target switches to (0,3).
            Assert.Equal(new[] { 0, 3 }, new[] { one.final_row, one.final_col });
            Assert.False(one.Is_Flow_End_Connected());
            Assert.Equal(new[] { "Blank", "Blank", "Blank" }, new[] { play.game_matrix[1, 1], play.game_matrix[1, 2], play.game_matrix[1, 3] });

            // Stepping on to the other dot joins the pair.
            Drag(one, 0, 1, 0, 2, 0, 3);
            Assert.True(one.Is_Flow_End_Connected());
        }

        [Fact]
        public void LevelMatrix_PairsEachDotNumberOnceMarksCellsAndGivesDistinctColours()
        {
            game.Reset();
            // The numbers 1 to 12 each appear twice in reading order, with 0 for blank; e.g. 1
            // sits at (0,1) and (2,3), and 12 at (2,2) and (4,4).
            int[,] twelve =
            {
                { 0, 1, 2, 3, 4 },
                { 5, 6, 7, 8, 9 },
                { 10, 11, 12, 1, 2 },
                { 3, 4, 5, 6, 7 },
                { 8, 9, 10, 11, 12 },
            };

            // Laid twice: the second level must not inherit the first level's paired numbers.
            for (int round = 0; round < 2; round++)
            {
                GamePlay play = Lay(twelve);
                // The keys are sorted as numbers, so "10" to "12" come after "9".
                Assert.Equal(Enumerable.Range(1, 12).Select(n => n.ToString()), play._list_of_flow_pairs.Keys.OrderBy(int.Parse));
                FlowPair pair = play._list_of_flow_pairs["1"];
                Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { pair.first_row, pair.first_col, pair.second_row, pair.second_col });
                pair = play._list_of_flow_pairs["12"];
                Assert.Equal(new[] { 2, 2, 4, 4 }, new[] { pair.first_row, pair.first_col, pair.second_row, pair.second_col });
                Assert.Equal(new[] { 5, 5 }, new[] { play.rows, play.cols });
                Assert.Equal("Fixed_1", play.game_matrix[2, 3]);
                Assert.Equal("Blank", play.game_matrix[0, 0]);
                Assert.All(play._list_of_flow_pairs.Values, p => Assert.Contains(p.flow_color, Colours));
                // Twelve distinct values on both colour fields mean no two pairs share a colour.
                Assert.Equal(12, play._list_of_flow_pairs.Values.Select(p => p.flow_color).Distinct().Count());
                Assert.Equal(12, play._list_of_flow_pairs.Values.Select(p => p.back_color).Distinct().Count());
            }

            // A number on one cell only is a dot with no pair; 16 is out of range and stays blank.
            GamePlay lone = Lay(new int[,] { { 1, 0, 16 }, { 0, 2, 0 }, { 0, 0, 1 } });
            // Only 1 is paired; 2 is still drawn as a dot.
            Assert.Equal(new[] { "1" }, lone._list_of_flow_pairs.Keys);
            Assert.Equal("Fixed_2", lone.game_matrix[1, 1]);
            Assert.Equal("Blank", lone.game_matrix[0, 2]);
            Assert.Equal(new[] { 3, 3 }, new[] { lone.rows, lone.cols });
        }

        [Fact]
        public void GamePlay_AsksToFillTheBoardAndGivesStarsFromMoves()
        {
            game.OpenLevel(1);
            // A 2x3 board: pair 1 runs down the left column and pair 2 along the bottom right,
            // which leaves (0,1) and (0,2) blank until pair 2 is rerouted.
            int[,] board = { { 1, 0, 0 }, { 1, 2, 2 } };
            int pairs = 2;
            // A private flag, read by reflection.
            FieldInfo leftEmpty = typeof(GamePlay).GetField("some_blocks_left_empty", BindingFlags.NonPublic | BindingFlags.Instance);

            // Stars for pairs + extra moves: 0 extra gives 3 stars, 1 or 2 give 2, and 3 gives 1.
            int[] expected = { 3, 2, 2, 1 };
            for (int extra = 0; extra < expected.Length; extra++)
            {
                if (extra > 0)
                {
                    // After a win the summary is current, so GamePlay is shown again before the
                    // next board.
                    game.Show(GamePlay.Instance);
                }
                GamePlay play = Lay(board);
                FlowPair one = play._list_of_flow_pairs["1"], two = play._list_of_flow_pairs["2"];
                Drag(one, 0, 0, 1, 0);
                Drag(two, 1, 1, 1, 2);
                if (extra == 0)
                {
                    // Every pair joined but two cells blank: "Fill Entire Board", no win.
                    Assert.True(play.isAllFlowConnected());
                    Assert.True((bool)leftEmpty.GetValue(play));
                    // Forty frames show that no summary comes while cells stay blank.
                    game.Step(40);
                    Assert.Same(GamePlay.Instance, game.Current);
                }
                // Rerouting the second pair through the blank cells fills the board.
                Drag(two, 1, 1, 0, 1, 0, 2, 1, 2);
                // The move count is set directly; e.g. extra 2 makes 4 moves on a two-pair board,
                // which gives 2 stars.
                play.moves = pairs + extra;
                Assert.True(game.StepUntil(() => game.Current == GameSummary.Instance, 80));
                Assert.Equal(expected[extra], play.stars);
            }
        }

        [Fact]
        public void UnlockNextPackage_OpensOnlyAtExactly101AndKeepsAnOpenPacksProgress()
        {
            game.Reset();
            List<PackageInfo> packs = CastlePage.Instance.packages;
            PackageInfo regular = packs[0], size5 = packs[1], size6 = packs[2];

            // One short of 101 and one over it: neither opens the next pack, and no dialog is
            // printed.
            regular.opened_levels = 100;
            regular.UnlockNextPackage(true);
            Assert.False(size5.is_open);
            size5.opened_levels = 102;
            size5.UnlockNextPackage(true);
            Assert.False(size6.is_open);
            Assert.DoesNotContain("Dialog:", game.Said());

            // At 101 an already open next pack keeps its progress.
            regular.opened_levels = 101;
            size5.is_open = true;
            size5.opened_levels = 40;
            regular.UnlockNextPackage(true);
            Assert.Equal(40, size5.opened_levels);
            Assert.DoesNotContain("Dialog:", game.Said());
        }

        [Fact]
        public void UpdateMoves_InsertsTheFirstResultAndKeepsOnlyStrictlyFewerMoves()
        {
            game.OpenLevel(1);
            LevelPage page = LevelPage.Instance;
            // Level 7 sits at index 6 of the page arrays.
            Func<tblLevelInfo[]> stored = () => Db().ReadLevelInformation().Where(r => r.PackageName == "Regular" && r.Level == 7).ToArray();

            // The arguments are level, moves and stars, as the asserts read them.
            page.UpdateMoves(7, 9, 1);
            Assert.Equal(new[] { 9, 1 }, new[] { page.best_moves[6], page.stars[6] });
            Assert.Equal(new[] { 9, 1 }, new[] { stored().Single().BestMoves, stored().Single().Star });

            // Equal or more moves keep the old result.
            page.UpdateMoves(7, 9, 2);
            page.UpdateMoves(7, 12, 3);
            Assert.Equal(new[] { 9, 1 }, new[] { page.best_moves[6], page.stars[6] });
            Assert.Equal(new[] { 9, 1 }, new[] { stored().Single().BestMoves, stored().Single().Star });

            // Six is strictly fewer than nine, so both moves and stars are replaced, in memory and
            // in the stored row.
            page.UpdateMoves(7, 6, 3);
            Assert.Equal(new[] { 6, 3 }, new[] { page.best_moves[6], page.stars[6] });
            Assert.Equal(new[] { 6, 3 }, new[] { stored().Single().BestMoves, stored().Single().Star });
        }

        [Fact]
        public void Skip_NeedsFiftyCoinsAndANewLevel()
        {
            game.OpenLevel(3);
            // Twenty coins against the 50 price: the dialog names the 30 missing, and neither
            // coins nor levels change.
            game.Screens.TotalCoins = 20;
            game.Tap(440, 690, 20);
            Assert.Contains("Dialog: Need 30 More Coins", game.Said());
            Assert.Equal(20, game.Screens.TotalCoins);
            Assert.Equal(new[] { 3, 3 }, new[] { CastlePage.GamePlayLevel, LevelPage.actualLevel });

            // Back on level 2, already cleared: no skip even with coins.
            game.Tap(170, 690, 20);
            Assert.Equal(2, CastlePage.GamePlayLevel);
            game.Screens.TotalCoins = 60;
            // Clears the earlier output, so the next assert sees only this tap's dialog.
            game.Said();
            game.Tap(440, 690, 20);
            Assert.Contains("Dialog: Already Cleared", game.Said());
            Assert.Equal(60, game.Screens.TotalCoins);
            Assert.Equal(new[] { 2, 3 }, new[] { CastlePage.GamePlayLevel, LevelPage.actualLevel });
            // Still 3: skipping an already cleared level opens no further level.
            Assert.Equal(3, CastlePage.Instance.packages[0].opened_levels);
        }

        [Fact]
        public void Feedback_PromptsOnLaunchTenOnlyUntilReviewedAndTheRewardOpensClosedPacks()
        {
            game.Reset();
            FeedbackHelper feedback = FeedbackHelper.Default;
            Func<string> launch = () => Db().ReadCommonInfo().Launch;
            // Each launch is a new process: it reads the stored count, as the splash does, with the
            // helper's state still Inactive; a prompt is answered "later".
            Action launchAgain = () =>
            {
                game.Screens.GetAdStatus();
                feedback.State = FeedbackState.Inactive;
                game.Answer("2\n");
                feedback.Initialise(game.Screens, false);
            };

            // A stored count of 9 makes the next launch the tenth, the one that prompts.
            Db().UpdateInfo((int)FieldEnum.Launch, "9");
            launchAgain();
            Assert.Contains("Dialog: Rate Pipe Puzzle", game.Said());
            Assert.Equal("10", launch());

            // Launch 11 is counted without a prompt.
            launchAgain();
            Assert.DoesNotContain("Dialog:", game.Said());
            Assert.Equal("11", launch());

            // Once reviewed the count stops and launch 10 passes silently.
            feedback.Reviewed();
            Db().UpdateInfo((int)FieldEnum.Launch, "9");
            launchAgain();
            Assert.DoesNotContain("Dialog:", game.Said());
            Assert.Equal("9", launch());
            Assert.Equal("1", Db().ReadCommonInfo().Review);

            // The reward opens closed packs at level 1 and leaves open packs' progress.
            List<PackageInfo> packs = CastlePage.Instance.packages;
            packs[0].opened_levels = 37;
            Db().UpdatePackageInfo(packs[0].data_base_id, 37);
            packs[2].is_open = true;
            packs[2].opened_levels = 12;
            Db().UnlockPackage(packs[2].package_name);
            Db().UpdatePackageInfo(packs[2].data_base_id, 12);
            game.Answer("1\n");
            feedback.ReviewReward();
            Assert.Contains("Dialog: Review Reward", game.Said());
            // Expected progress: 37 for Regular, 12 for Size 6 Mania, and 1 for every pack the
            // reward opens.
            int[] levels = packs.Select(p => p.package_name == "Regular" ? 37 : p.package_name == "Size 6 Mania" ? 12 : 1).ToArray();
            Assert.All(packs, p => Assert.True(p.is_open));
            Assert.Equal(levels, packs.Select(p => p.opened_levels));
            Assert.All(packs, p => Assert.True(StoredPack(p.package_name).IsOpen));
            Assert.Equal(levels, packs.Select(p => StoredPack(p.package_name).OpenedLevels));
        }

        [Fact]
        public async Task Purchases_AddCoinsRemoveAdsAndAPaidPurchaseIsGranted()
        {
            game.Reset();
            try
            {
                Assert.True(AdManager.is_enable_ads);
                // Granting remove_ads directly turns ads off, stores EnableAds "1" and hides the
                // banner at once.
                game.Screens._ads.AddPurchasedItems("remove_ads");
                Assert.False(AdManager.is_enable_ads);
                Assert.Equal("1", Db().ReadCommonInfo().EnableAds);
                Assert.Contains("banner hidden", game.Said());
                // The shop is opened and closed again; with ads off the banner is neither hidden
                // nor shown.
                game.Tap(403, 705);
                game.Tap(425, 48);
                Assert.DoesNotContain("banner", game.Said());

                // A static switch on the billing class that lets this purchase succeed; finally
                // clears it again.
                Plugin.InAppBilling.CrossInAppBilling.TestOnlyPaid = true;
                game.Answer("1\n");
                // Not awaited: the purchase completes on its own, and SpinUntil polls the output
                // for up to 5 seconds.
                game.Screens._ads.PurchaseItemAsync("1000_coins");
                string said = "";
                Assert.True(SpinWait.SpinUntil(() => (said += game.Said()).Contains("Dialog: Purchase Successfull."), 5000));
                Assert.Equal(1000, game.Screens.TotalCoins);
                Assert.Equal("1000", Db().ReadCommonInfo().TotalCoin);
            }
            finally
            {
                Plugin.InAppBilling.CrossInAppBilling.TestOnlyPaid = false;
                var billing = Plugin.InAppBilling.CrossInAppBilling.Current;
                // Every owned in-app item is consumed, so later tests start with no purchase on
                // record.
                foreach (var owned in await billing.GetPurchasesAsync(Plugin.InAppBilling.Abstractions.ItemType.InAppPurchase))
                {
                    await billing.ConsumePurchaseAsync(owned.ProductId, owned.PurchaseToken);
                }
                // The next launch sets the ads up again; remove_ads took this banner away for good.
                game.Reset();
                game.Screens._ads = new AdManager();
                game.Screens._ads.CreateAd(Activity1._instance);
                game.Reset();
            }
        }

        [Fact]
        public void VersionReply_SetsUpdateFlagAdNetworkAndRefreshCountAndIgnoresBadReplies()
        {
            ScreenManager screens = game.Screens;
            // Port 0 takes a free port; the bound port is read back from LocalEndpoint for the
            // proxy address.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string body = "";
            int asked = 0;
            Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            StreamReader reader = new StreamReader(stream);
                            // Reads the request line and headers up to the blank line and ignores
                            // them; every request gets the current body.
                            while (!string.IsNullOrEmpty(reader.ReadLine()))
                            {
                            }
                            // body is read per connection, so the test changes the reply by
                            // assigning it before each request.
                            string reply = body;
                            // Content-Length uses the string's length, which equals its byte count
                            // for these ASCII bodies.
                            stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n" + reply));
                            // Counted after the reply is written, so asked == 1 means one reply
                            // went out.
                            Interlocked.Increment(ref asked);
                        }
                    }
                }
                catch (Exception)
                {
                }
            });
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            ScreenManager.AdPriority priority = screens.adPriority;
            int refresh = screens.banner_ad_refresh_count;
            try
            {
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
                // Known starting values, so the effect of each reply shows.
                ScreenManager.isNewVersionAvailable = false;
                screens.adPriority = ScreenManager.AdPriority.Google;
                screens.banner_ad_refresh_count = 600;

                // A reply that does not parse changes nothing, and the next request asks again.
                AdRequest request = new AdRequest(screens, "");
                // "new" is not a number, so this reply fails to parse.
                body = "new#2#30";
                request.RequestAd();
                Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref asked) == 1, 10000));
                // The sleep gives the reply's callback time to run before the asserts that nothing
                // changed.
                Thread.Sleep(300);
                Assert.False(ScreenManager.isNewVersionAvailable);
                Assert.Equal(ScreenManager.AdPriority.Google, screens.adPriority);
                Assert.Equal(600, screens.banner_ad_refresh_count);

                // 4 is above the game's version 3, code 2 picks Unity, and 30 becomes the banner
                // refresh count.
                body = "4#2#30";
                request.RequestAd();
                Assert.True(SpinWait.SpinUntil(() => screens.banner_ad_refresh_count == 30, 10000));
                Assert.True(ScreenManager.isNewVersionAvailable);
                Assert.Equal(ScreenManager.AdPriority.Unity, screens.adPriority);

                // Once a reply parsed, the same object stops asking.
                request.RequestAd();
                Thread.Sleep(300);
                // Still 2: no third request reached the server.
                Assert.Equal(2, Volatile.Read(ref asked));

                // Not above the game's version 3: no update; any code but 2 picks Google.
                ScreenManager.isNewVersionAvailable = false;
                body = "3#1#45";
                // A new AdRequest, because the used one no longer asks.
                new AdRequest(screens, "").RequestAd();
                Assert.True(SpinWait.SpinUntil(() => screens.banner_ad_refresh_count == 45, 10000));
                Assert.False(ScreenManager.isNewVersionAvailable);
                Assert.Equal(ScreenManager.AdPriority.Google, screens.adPriority);
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                listener.Stop();
                ScreenManager.isNewVersionAvailable = false;
                screens.adPriority = priority;
                screens.banner_ad_refresh_count = refresh;
            }
        }

        [Fact]
        public void SpriteReader_ReadsTheSheetsFramesOnceEach()
        {
            // The frame string is {{x,y},{w,h}}; the centre is half the width and half the height,
            // 30 / 2 and 40 / 2.
            SpriteFrame frame = new SpriteFrame("{{10,20},{30,40}}", false, false);
            Assert.Equal(new Rectangle(10, 20, 30, 40), frame._source);
            Assert.Equal(new Vector2(15, 20), frame.center);

            // The three sheets as the loaders read them: no name twice.
            List<string> names = new List<string>();
            foreach (string sheet in new[] { "main_game.xml", "flow.xml", "all_images.xml" })
            {
                PList xml = new PList();
                xml.Load(sheet);
                foreach (KeyValuePair<string, object> entry in (PList)xml["frames"])
                {
                    // The .jpg or .png ending is dropped, so "a.png" and "a.jpg" would count as
                    // the same name.
                    names.Add(entry.Key.Contains(".jpg") ? entry.Key.Replace(".jpg", "") : entry.Key.Replace(".png", ""));
                }
            }
            Assert.Empty(names.GroupBy(n => n).Where(g => g.Count() > 1).Select(g => g.Key));
        }

        [Fact]
        public void LevelFiles_HoldSolvableSquareBoardsOfEachPacksSizes()
        {
            // Each file's smallest and largest allowed board side.
            Dictionary<string, int[]> sizes = new Dictionary<string, int[]>
            {
                { "regular", new[] { 5, 9 } }, { "regular_2", new[] { 6, 10 } }, { "size_5_mania", new[] { 5, 5 } }, { "size_6_mania", new[] { 6, 6 } },
                { "size_7_mania", new[] { 7, 7 } }, { "size_8_mania", new[] { 8, 8 } }, { "size_9_mania", new[] { 9, 9 } },
            };
            string folder = Path.Combine(AppContext.BaseDirectory, "Levels");
            // Exactly these seven files, and no others.
            Assert.Equal(sizes.Keys.OrderBy(k => k), Directory.GetFiles(folder, "*.txt").Select(Path.GetFileNameWithoutExtension).OrderBy(k => k));
            foreach (string path in Directory.GetFiles(folder, "*.txt"))
            {
                int[] range = sizes[Path.GetFileNameWithoutExtension(path)];
                string[] lines = File.ReadAllLines(path);
                // Each file holds 150 levels.
                Assert.Equal(150, lines.Length);
                for (int n = 0; n < lines.Length; n++)
                {
                    string where = Path.GetFileName(path) + ":" + (n + 1);
                    // Rows are split on '#' and cells on ','; e.g. "1,0#0,1" is a 2x2 board with
                    // pair 1 on its diagonal.
                    int[][] cells = lines[n].Split('#').Select(r => r.Split(',').Select(int.Parse).ToArray()).ToArray();
                    int size = cells.Length;
                    // Besides the pack's range, no board side may exceed 11.
                    Assert.True(size >= range[0] && size <= range[1] && size <= 11, where);
                    Assert.True(cells.All(r => r.Length == size), where);
                    List<Point[]> pairs = new List<Point[]>();
                    // Index i maps to row i / size and column i % size; nonzero cells are grouped
                    // by number, so each number must occur exactly twice and lie between 1 and 15.
                    foreach (IGrouping<int, Point> dot in Enumerable.Range(0, size * size).Where(i => cells[i / size][i % size] != 0)
                        .GroupBy(i => cells[i / size][i % size], i => new Point(i / size, i % size)))
                    {
                        Assert.True(dot.Key >= 1 && dot.Key <= 15 && dot.Count() == 2, where + " dot " + dot.Key);
                        pairs.Add(dot.ToArray());
                    }
                    Assert.True(pairs.Count <= 12, where);
                    // The solver takes seconds to minutes on 9x9 and 10x10 boards: every board up to
                    // 7x7 is solved, of 8x8 the first and last of a file, larger ones not.
                    if (size <= 7 || (size == 8 && (n == 0 || n == lines.Length - 1)))
                    {
                        // A null result means no set of paths fills the board.
                        Assert.True(Solver.Solve(size, size, pairs) != null, where + " has no full solution");
                    }
                }
            }
        }
    }
}

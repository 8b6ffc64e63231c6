/*
 * Keeps game state in a SQLite file named shared.sqlite in the app's personal folder, through the
 * SQLite.SQLiteConnection ORM and four table classes. CreateDatabase must run before the other
 * methods: it creates the tables and seeds default rows, but only when the file does not exist
 * yet. Every method opens and disposes its own connection, so no connection outlives a call.
 * Update methods read a row, change its fields and write it back inside a transaction; they do
 * nothing when the row is missing. Only UpdateNewInfo swallows exceptions.
 */
using Android;
using Android.App;
using Java.Lang;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Shared
{
    public class DatabaseHelperClass
    {
        /// <summary>
        /// This instance field can use database_name because static field initializers run before
        /// instance ones, so the name is already set.
        /// </summary>
        string DB_PATH = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), database_name);
        private static string database_name = "shared.sqlite";

        // Create the database and table.
        public void CreateDatabase()
        {
            // Seeding happens on the first run only. If the file already exists it is left as it
            // is, even when tables or rows are missing.
            if (!File.Exists(DB_PATH))
            {
                using (var conn = new SQLite.SQLiteConnection(DB_PATH))
                {
                    // Each Insert call below opens its own connection to the same file while conn
                    // is still open; conn itself only creates the tables.
                    conn.CreateTable<tblInfo>();
                    conn.CreateTable<tblLevelInfo>();
                    conn.CreateTable<tblNewInfo>();
                    conn.CreateTable<tblPackageInfo>();

                    // Insert Default Values

                    this.Insert(new tblInfo());
                    // Name/value pairs read later through ReadNewInformation and changed through
                    // UpdateNewInfo. The default tblInfo row inserted just before these is the
                    // first row in a fresh table, so it gets ID 1, the ID that ReadCommonInfo and
                    // UpdateInfo look up.
                    this.Insert(new tblNewInfo("rank", "1"));
                    this.Insert(new tblNewInfo("rank_level", "0"));
                    this.Insert(new tblNewInfo("new_game", "false"));

                    // Names and prices are matched by index, giving seven packages; for example,
                    // "Regular 2" costs 750.
                    string[] _names = { "Regular", "Regular 2", "Size 5 Mania", "Size 6 Mania", "Size 7 Mania", "Size 8 Mania", "Size 9 Mania" };
                    int[] package_prices = { 0, 750, 100, 200, 300, 400, 500 };

                    for (int i = 0; i < _names.Length; i++)
                    {
                        // Only the first package starts open. Every package is seeded with 150
                        // total levels and 1 opened level.
                        if (i == 0)
                        {
                            this.Insert(new tblPackageInfo(_names[i], 150, true, package_prices[i], 1));
                        }
                        else
                        {
                            this.Insert(new tblPackageInfo(_names[i], 150, false, package_prices[i], 1));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the settings row with ID 1, or null if that row does not exist.
        /// </summary>
        public tblInfo ReadCommonInfo()
        {
            tblInfo commondata;

            using (var dbConn = new SQLite.SQLiteConnection(DB_PATH))
            {
                commondata = dbConn.Query<tblInfo>("select * from tblInfo where ID =" + (1).ToString() + "").FirstOrDefault();
            }

            return commondata;
        }

        public ObservableCollection<tblLevelInfo> ReadLevelInformation()
        {
            ObservableCollection<tblLevelInfo> myCollection;

            using (var dbConn = new SQLite.SQLiteConnection(DB_PATH))
            {
                // The rows are copied into the collection before the connection is disposed. An
                // empty table gives an empty collection, and CreateDatabase seeds no level rows.
                myCollection = new ObservableCollection<tblLevelInfo>(dbConn.Table<tblLevelInfo>().ToList());
            }

            return myCollection;
        }

        public ObservableCollection<tblNewInfo> ReadNewInformation()
        {
            ObservableCollection<tblNewInfo> myCollection;

            using (var dbConn = new SQLite.SQLiteConnection(DB_PATH))
            {
                myCollection = new ObservableCollection<tblNewInfo>(dbConn.Table<tblNewInfo>().ToList());
            }

            return myCollection;
        }

        /// <summary>
        /// Looks up the row by Name with a bound parameter and updates only the first match. An
        /// unknown name changes nothing, and any exception is silently ignored.
        /// </summary>
        internal void UpdateNewInfo(string name, string value)
        {
            try
            {
                tblNewInfo existingRow;

                using (var dbConn = new SQLite.SQLiteConnection(DB_PATH))
                {
                    existingRow = dbConn.Query<tblNewInfo>("select * from tblNewInfo where Name = ?", name).FirstOrDefault();

                    if (existingRow != null)
                    {
                        existingRow.Value = value;
                        dbConn.RunInTransaction(() =>
                        {
                            dbConn.Update(existingRow);
                        });
                    }

                }
            }
            catch
            {
            }
        }

        internal ObservableCollection<tblPackageInfo> ReadPackageInformation()
        {
            ObservableCollection<tblPackageInfo> myCollection;

            using (var dbConn = new SQLite.SQLiteConnection(DB_PATH))
            {
                myCollection = new ObservableCollection<tblPackageInfo>(dbConn.Table<tblPackageInfo>().ToList());
            }

            return myCollection;
        }

        /// <summary>
        /// Overwrites BestMoves and Star without comparing them to the stored values. If no row
        /// matches both the level and the package, nothing is written; new rows need the
        /// Insert(tblLevelInfo) overload.
        /// </summary>
        public void UpdateLevelDetails(string package_name, int level, int moves, int star)
        {
            tblLevelInfo existingRow;

            using (var dbConn = new SQLite.SQLiteConnection(DB_PATH))
            {
                existingRow = dbConn.Query<tblLevelInfo>("select * from tblLevelInfo where Level=" + level.ToString() + " AND PackageName = ?", package_name).FirstOrDefault();

                if (existingRow != null)
                {
                    existingRow.BestMoves = moves;
                    existingRow.Star = star;
                    dbConn.RunInTransaction(() =>
                    {
                        dbConn.Update(existingRow);
                    });
                }
            }
        }

        /// <summary>
        /// Sets OpenedLevels for the package with the given ID; an unknown ID changes nothing.
        /// </summary>
        public void UpdatePackageInfo(int id, int _levels)
        {
            tblPackageInfo existingRow;

            using (var dbConn = new SQLite.SQLiteConnection(DB_PATH))
            {
                existingRow = dbConn.Query<tblPackageInfo>("select * from tblPackageInfo where ID =" + id.ToString() + "").FirstOrDefault();

                if (existingRow != null)
                {
                    existingRow.OpenedLevels = _levels;
                    dbConn.RunInTransaction(() =>
                    {
                        dbConn.Update(existingRow);
                    });
                }
            }
        }


        /// <summary>
        /// Marks the named package as open and resets its OpenedLevels to 1, even if more levels
        /// were already open.
        /// </summary>
        public void UnlockPackage(string package_name)
        {
            tblPackageInfo existingRow;

            using (var dbConn = new SQLite.SQLiteConnection(DB_PATH))
            {
                existingRow = dbConn.Query<tblPackageInfo>("select * from tblPackageInfo where PackageName = ?", package_name).FirstOrDefault();

                if (existingRow != null)
                {
                    existingRow.OpenedLevels = 1;
                    existingRow.IsOpen = true;
                    dbConn.RunInTransaction(() =>
                    {
                        dbConn.Update(existingRow);
                    });
                }
            }
        }

        /// <summary>
        /// Picks the field to change from the FieldEnum value. A value matching no case still
        /// writes the row back unchanged.
        /// </summary>
        public void UpdateInfo(int infoToUpdate, string updatedValue)
        {
            tblInfo existingRow;

            using (var dbConn = new SQLite.SQLiteConnection(DB_PATH))
            {
                existingRow = dbConn.Query<tblInfo>("select * from tblInfo where ID =" + (1).ToString() + "").FirstOrDefault();
                if (existingRow != null)
                {
                    switch (infoToUpdate)
                    {
                        case (int)FieldEnum.Sound:
                            existingRow.Sound = updatedValue;
                            break;

                        case (int)FieldEnum.Music:
                            existingRow.Music = updatedValue;
                            break;

                        case (int)FieldEnum.TotalCoin:
                            existingRow.TotalCoin = updatedValue;
                            break;

                        case (int)FieldEnum.Review:
                            existingRow.Review = updatedValue;
                            break;

                        case (int)FieldEnum.Launch:
                            existingRow.Launch = updatedValue;
                            break;

                        case (int)FieldEnum.Language:
                            existingRow.Language = updatedValue;
                            break;

                        case (int)FieldEnum.EnableAds:
                            existingRow.EnableAds = updatedValue;
                            break;
                    }

                    dbConn.RunInTransaction(() =>
                    {
                        dbConn.Update(existingRow);
                    });
                }
            }
        }

        /// <summary>
        /// Each Insert overload uses its own connection and transaction, so a batch of inserts is
        /// not atomic as a whole.
        /// </summary>
        public void Insert(tblNewInfo row)
        {
            using (var dbConn = new SQLite.SQLiteConnection(DB_PATH))
            {
                dbConn.RunInTransaction(() =>
                {
                    dbConn.Insert(row);
                });
            }
        }

        public void Insert(tblPackageInfo row)
        {
            using (var dbConn = new SQLite.SQLiteConnection(DB_PATH))
            {
                dbConn.RunInTransaction(() =>
                {
                    dbConn.Insert(row);
                });
            }
        }

        public void Insert(tblInfo row)
        {
            using (var dbConn = new SQLite.SQLiteConnection(DB_PATH))
            {
                dbConn.RunInTransaction(() =>
                {
                    dbConn.Insert(row);
                });
            }
        }

        public void Insert(tblLevelInfo row)
        {
            using (var dbConn = new SQLite.SQLiteConnection(DB_PATH))
            {
                dbConn.RunInTransaction(() =>
                {
                    dbConn.Insert(row);
                });
            }
        }
    }
}

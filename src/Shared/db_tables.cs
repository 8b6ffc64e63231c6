/*
 * Row classes that the SQLite ORM maps to four tables, each keyed by an autoincrement integer Id.
 * Settings in tblInfo are kept as strings, while level and package data use integers and a bool.
 * The parameterless constructors let the ORM create objects when reading rows.
 */
using SQLite;

namespace Shared
{
    // Common Info Table Entry

    public class tblInfo
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Sound { get; set; }
        public string Music { get; set; }
        public string Launch { get; set; }
        public string Review { get; set; }
        public string Language { get; set; }
        public string TotalCoin { get; set; }
        public string EnableAds { get; set; }

        public tblInfo()
        {
            // These defaults become the seeded settings row: "0" for every field except Language,
            // which is "-1".
            Launch = "0";
            Music = "0";
            Sound = "0";
            Review = "0";
            Language = "-1";
            TotalCoin = "0";
            EnableAds = "0";
        }
    }
    // Leve Information Table Entry

    public class tblLevelInfo
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// Together with Level, this is how UpdateLevelDetails finds a row.
        /// </summary>
        public string PackageName { get; set; }
        public int BestMoves { get; set; }
        public int Star { get; set; }
        public int Level { get; set; }

        public tblLevelInfo()
        {

        }
        public tblLevelInfo(string package_name, int _level, int moves, int _star)
        {
            PackageName = package_name;
            Level = _level;
            BestMoves = moves;
            Star = _star;
        }
    }

    // Package Information

    public class tblPackageInfo
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public bool IsOpen { get; set; }
        public int OpenedLevels { get; set; }
        public int TotalLevels { get; set; }
        public int PackagePrice { get; set; }
        /// <summary>
        /// UnlockPackage finds rows by this name, and CreateDatabase seeds seven of them.
        /// </summary>
        public string PackageName { get; set; }

        public tblPackageInfo(string package_name, int _total_levels, bool _is_open, int package_price, int opened_levels = 1)
        {
            PackageName = package_name;
            TotalLevels = _total_levels;
            IsOpen = _is_open;
            PackagePrice = package_price;
            OpenedLevels = opened_levels;
        }

        public tblPackageInfo() {}
    }

    public class tblNewInfo
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// UpdateNewInfo looks rows up by this column. It is not declared unique, so only the first
        /// matching row is updated.
        /// </summary>
        public string Name { get; set; }
        public string Value { get; set; }

        public tblNewInfo(string name, string _value)
        {
            Name = name;
            Value = _value;
        }

        public tblNewInfo() { }
    }
}

/*
 * Holds one level package's database id, name, level file, price, open flag and level counts, plus
 * the name of the package that follows it. UnlockNextPackage opens that follower in CastlePage's
 * shared package list and records the unlock through DatabaseHelperClass.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Shared
{
    public class PackageInfo : StaticThing
    {
        public bool is_open;
        public int opened_levels;
        public int total_levels;
        public string package_name;
        public string level_txt_file;
        public int price;
        public int data_base_id;
        string next_package_to_unlock;
        public PackageInfo(int _id, string _package_name, string _level_text_file, int _total, int cleared, bool _open,int _price,string _next_package_to_unlock)
        {
             data_base_id = _id;
             package_name=_package_name;
             is_open=_open;
             total_levels=_total;
             opened_levels=cleared;
             level_txt_file = _level_text_file;
             price = _price;
             next_package_to_unlock = _next_package_to_unlock;
        }
        /// <summary>
        /// Acts only when opened_levels is exactly 101. It finds the first package in
        /// CastlePage.Instance.packages whose name matches next_package_to_unlock and is still
        /// closed, opens it with opened_levels set to 1, saves the unlock, optionally shows an
        /// alert, and stops. If the follower is already open or not found, nothing changes.
        /// </summary>
        public void UnlockNextPackage(bool is_show_dialog = false)
        {
            if (opened_levels == 101)
            {
                DatabaseHelperClass databaseHelper = new DatabaseHelperClass();
                for (int i = 0; i < CastlePage.Instance.packages.Count; i++)
                {
                    if (CastlePage.Instance.packages[i].package_name == next_package_to_unlock && !CastlePage.Instance.packages[i].is_open)
                    {
                        CastlePage.Instance.packages[i].is_open = true;
                        CastlePage.Instance.packages[i].opened_levels = 1;
                        databaseHelper.UnlockPackage(CastlePage.Instance.packages[i].package_name);
                        if (is_show_dialog)
                        {
                            ScreenManager._instance.ShowAlertDialog("Congratulation", next_package_to_unlock + " has been unlocked.");
                        }
                        break;
                    }
                }
            }
        }
    }
}

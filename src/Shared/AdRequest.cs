/*
 * Asks a server over HTTP, without blocking, for a '#'-separated settings string, and writes the
 * parsed values into the ScreenManager: a new-version flag, the ad priority and the banner refresh
 * count. It can also turn a downloaded stream into the ad texture. Call the constructor first,
 * then RequestAd. The response is handled on a callback that can run on another thread, and that
 * callback is where the ScreenManager fields get written.
 */
using System;
using System.Net;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System.IO;

namespace Shared
{
    public class AdRequest : StaticThing
    {

        HttpWebRequest request;
        WebResponse response;
        ScreenManager screenManager;
        /// <summary>
        /// Static, so all instances share it, and each constructor call resets it to false.
        /// </summary>
        public static bool IsResponseCome=false;
        /// <summary>
        /// Static and overwritten by each constructor call; RequestAd sends it as the User-Agent
        /// header.
        /// </summary>
        public static string UserAgent = string.Empty;
        
        string[] individual_games;
        string[] game_ids;
        Rectangle ad_source;

        string clickURL = "";

        string Url;

        public AdRequest(ScreenManager _screenManager, string _userAgent)
        {
            screenManager = _screenManager;
            IsResponseCome = false;
            UserAgent = _userAgent;
            // Starts as the blank texture so there is something to draw before any ad image loads.
            adImage = screenManager.blank;
        }

        
        #region GettersSetters
        public string CLickURL
        {
            get { return clickURL; }
            
        }


        private Texture2D adImage;
        public Texture2D Adimage
        {
            get
            {
                // A null texture falls back to the blank one.
                if (adImage != null)
                    return adImage;
                else
                    return screenManager.blank;
            }
        }

        public Rectangle Ad_source
        {
            get { return ad_source; }
            set { ad_source = value; }
        }
        #endregion

        int adnumber;
        /// <summary>
        /// Becomes true only after a non-empty response has been read to the end of the parse, so
        /// until then every RequestAd call sends a new request.
        /// </summary>
        bool versionChecked;
        public void RequestAd()
        {
            try
            {
                if (!versionChecked)
                {
                    Url = "http://www.studio.example/CheckNewVersionAndroid.aspx?game=" + ScreenManager.Game_Name;

                    Url += "&level=";

                    request = HttpWebRequest.Create(Url) as HttpWebRequest;
                    request.UserAgent = UserAgent;                  
                    // The callback gets null as its state, so it ends the request it finds in the
                    // request field at that moment.
                    request.BeginGetResponse(new AsyncCallback(AfterRequestVersion), null);
                }

            }
            catch
            {

            }
        }
        static string resultString;
        internal string game_name;
        void AfterRequestVersion(IAsyncResult result)
        {
            try
            {
                response = request.EndGetResponse(result);
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    resultString = reader.ReadToEnd();
                    if (resultString != null && resultString != "")
                    {
                        // For "5#2#30", 5 is compared with GameVersion, 2 selects Unity, and 30
                        // becomes banner_ad_refresh_count.
                        string[] strings = resultString.Split('#');
                        
                        clickURL = "";
                        // A non-numeric field makes Convert.ToInt32 throw and the catch ends
                        // parsing, so fields already applied stay set and versionChecked stays
                        // false.
                        if (strings.Length > 0 && Convert.ToInt32(strings[0]) > ScreenManager.GameVersion)
                        {
                            ScreenManager.isNewVersionAvailable = true;
                        }
                        if (strings.Length > 1)
                        {
                            // Any value other than 2 selects Google.
                            if (Convert.ToInt32(strings[1]) == 2)
                            {
                                screenManager.adPriority = ScreenManager.AdPriority.Unity;
                            }
                            else
                            {
                                screenManager.adPriority = ScreenManager.AdPriority.Google;
                            }
                        }

                        if (strings.Length > 2)
                        {
                            screenManager.banner_ad_refresh_count = Convert.ToInt32(strings[2]);
                        }

                        versionChecked = true;                     
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Runs after success or failure, so the response is closed even when parsing
                // throws.
                if (response != null)
                {
                    response.Close();
                }
            }


        }


        void OnWebClientOpenReadCompleted(object sender, OpenReadCompletedEventArgs args)
        {
            try
            {
                // The texture is replaced only on an uncancelled, error-free load; a failed decode
                // is caught and the previous texture stays.
                if (!args.Cancelled && args.Error == null)
                {
                    using (Stream stream = args.Result)
                    {
                        adImage = Texture2D.FromStream(screenManager.GraphicsDevice, stream);
                    }
                }
            }
            catch
            {
            }
        }


    }
}

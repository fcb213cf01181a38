/*
 * Static helpers for the UI: a coroutine that fills an Image from a cached or downloaded picture,
 * number formatting for scores and coin amounts, a comma-list splitter, and a disk cache for WWW
 * requests. getCachedWWW returns its request at once and starts doLoad on the caller's
 * MonoBehaviour, which saves or removes the cache file once the request ends.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using  System.Collections.Generic;
using JsonData;
using Random = UnityEngine.Random;

namespace AssemblyCSharp
{
    public static class CommonUtils
    {
        // used to load image from url
        public static IEnumerator SetImageFromURL (string pictureURL, Image imageView, bool alphaTransparent = false, GameObject loader = null) {

            if (pictureURL.Length > 0) {

                var www = DownLoadImg.ins.getCachedWWW(pictureURL);
                
                    yield return www;
                

                if (alphaTransparent) {
                        imageView.GetComponentInParent<GiftItemHandler>().onImageDownloaded();
                }

                var ui_texture = www.texture;

                if (ui_texture != null) {
                    var sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));

                    if (sprite != null)
                        imageView.sprite = sprite;
                }
            }
        }


        /// <summary>
        /// Ints are formatted directly; any other value goes through Convert.ToInt64 first, so the
        /// string "1234567" becomes 1,234,567 with the culture's group separator.
        /// </summary>
        public static string FormatScore(object Score)
        {
            if (Score is int)
                return String.Format("{0:n0}", Score);
            else if (Score is string)
                return String.Format("{0:n0}", System.Convert.ToInt64(Score));

            return String.Format("{0:n0}", System.Convert.ToInt64(Score));
        }

        /// <summary>
        /// Branches on the length of amount.ToString(), which counts any sign and decimal digits.
        /// Over seven characters, the last six are dropped and the rest divided by ten: 123456789
        /// gives "123", then 12.3 Cr. Four to seven characters get digit grouping, e.g. 1234567 as
        /// 1,234,567; shorter text is returned as is.
        /// </summary>
        public static String getCoinsInWord(this decimal amount)
        {
            var text = amount.ToString();
            if (text.Length > 7)
            {
                text = text.Substring(0, text.Length - 6);
                text = (Math.Round(decimal.Parse(text) / 10, 2)) + " Cr";

            }
            else if (text.Length >= 6 && text.Length <= 7)
            {
                text = String.Format("{0:####,##}", amount);
            }
            else if (text.Length >= 4 && text.Length <= 5)
            {
                text = String.Format("{0:####,##}", amount);
            }
            return text;
        }

        public static WWW getCachedWWW(MonoBehaviour context, String url)
        {
            var path = Application.temporaryCachePath;
            var filename = url.Split(new char[] { '/' });
            var hashString = string.Format("{0:X}", url.ToString());

            if (filename.Length > 0)
                hashString = filename[filename.Length - 1];

            path = path + "/" + hashString;




            var is_downloaded = false;
            WWW www;


            bool fileExists = System.IO.File.Exists(path);

            if (fileExists && !Application.isEditor)
            {
                DateTime oModified = System.IO.File.GetLastWriteTimeUtc(path);
                DateTime oNow = DateTime.UtcNow;
                var timeout = oNow.Subtract(oModified).TotalHours;
                if (timeout > 300)
                {
                    fileExists = false;
                }
            }

            if (fileExists && !Application.isEditor)
            {
                url = "file://" + path;
                www = new WWW(url);
            }
            else
            {
                is_downloaded = true;
                www = new WWW(url);
            }

            context.StartCoroutine(doLoad(www, path, is_downloaded));
            return www;
        }

        /// <summary>
        /// Null or empty input gives an empty list; parts are trimmed but empty ones kept, so "a,
        /// b,,c" gives a, b, an empty string, c.
        /// </summary>
        internal static List<string> SplitCommaSapratedValue(this string CommaString)
        {
            if (string.IsNullOrEmpty(CommaString))
                return new List<string>();

            string[] values = CommaString.Split(',');
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = values[i].Trim();
            }

            return values.ToList();
        }

        /// <summary>
        /// After a successful web fetch outside the editor, writes the bytes as the cache file; if
        /// reading a cached file failed, deletes it so the next call fetches again.
        /// </summary>
        private static IEnumerator doLoad(WWW www, String filePath, bool web)
        {
            yield return www;

            if (www.error == null)
            {
                if (web)
                {
                    if (!Application.isEditor)
                        System.IO.File.WriteAllBytes(filePath, www.bytes);
                }
            }
            else if (!web)
            {
                System.IO.File.Delete(filePath);
            }
        }
    }

    public class ApplicationUtil
    {
        /// <summary>
        /// Reports Android on every device, whatever Application.platform says.
        /// </summary>
        public static RuntimePlatform platform
        {
            get
            {
                return RuntimePlatform.Android;
            }
        }
    }

    public class AnimSpeed
    {
        public const int CARD_MOVE_SPEED = 2500;
        public const int CHAAL_MOVE_SPEED = 750;
        public const int SHOW_VIEW_SPEED = 1000;
        public const int HAMMER_SPEED = 1000;
        public const int POT_SPEED = 1000;
    }
}

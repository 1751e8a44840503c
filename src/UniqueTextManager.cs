/*
 * Lazily created singleton that keeps UI Text components by uint id with a visibility flag.
 * Visibility is switched through Text.enabled rather than the GameObject, so the object stays
 * active and only the text stops drawing. Text updates can fill "{:name}" placeholders from a
 * dictionary, and a missing key becomes an empty string. Show, Hide, Update and ChangeColor ignore
 * an unknown id. GetUniqueTextVisibility indexes the map directly and throws for one. The class
 * also carries time formatters that read no manager state.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Signal;
using UnityEngine;
using UnityEngine.UI;

namespace UIManager
{
    public class UniqueTextManager
    {
        private static UniqueTextManager _instance = null;
        private Signal<uint> _uniqueTextAdded = new Signal<uint>();
        private Dictionary<uint, Text> _idToText = new Dictionary<uint, Text>();
        private Dictionary<uint, bool> _idToVisibility = new Dictionary<uint, bool>();

        public static UniqueTextManager instance
        {
            get
            {
                if (_instance == null)
                    _instance = new UniqueTextManager();

                return _instance;
            }
        }

        public Signal<uint> uniqueTextAdded
        {
            get
            {
                return _uniqueTextAdded;
            }
        }

        /// <summary>
        /// Registration disables the component right away, so every text starts hidden until
        /// ShowUniqueText is called.
        /// </summary>
        public void RegisterUniqueText(uint id, Text t)
        {
            _idToText[id] = t;
            _idToVisibility[id] = false;
            t.enabled = false;

            _uniqueTextAdded.Execute(id);
        }

        public bool HasUniqueText(uint id)
        {
            return _idToText.ContainsKey(id);
        }

        /// <summary>
        /// Unregister the unique text / forgets the reference (this does not set inactive the original text)
        /// </summary>
        /// <param name="id"></param>
        public void RemoveUniqueText(uint id)
        {
            if (!_idToText.ContainsKey(id))
                return;

            _idToText.Remove(id);
            _idToVisibility.Remove(id);
        }

        public Text ShowUniqueText(uint id)
        {
            if (!_idToText.ContainsKey(id))
                return null;

            // Show returns the Text even when it was already visible, so callers can set its
            // content in the same call.
            if (_idToVisibility[id] == false)
            {
                _idToVisibility[id] = true;
                _idToText[id].enabled = true;
            }

            return _idToText[id];
        }

        public void HideUniqueText(uint id)
        {
            if (!_idToText.ContainsKey(id))
                return;

            if (_idToVisibility[id] == true)
            {
                _idToVisibility[id] = false;
                _idToText[id].enabled = false;
            }
        }

        public void UpdateUniqueText(uint id, string txt)
        {
            if (!_idToText.ContainsKey(id))
                return;

            // Unity's overloaded equality treats a destroyed object as null, so a destroyed owner
            // is skipped.
            if (_idToText[id].gameObject != null)
                _idToText[id].text = txt;
        }

        public void UpdateUniqueText(uint id, string txt, Dictionary<string, string> args)
        {
            if (!_idToText.ContainsKey(id))
                return;

            // Each match is "{:" plus characters other than braces plus "}", and group 1 holds the
            // key. "Got {:count} of {:max}" with args {count: "3"} gives "Got 3 of ". Replace
            // swaps every copy of a token, so a repeated placeholder is handled at its first
            // match.
            MatchCollection matchList = Regex.Matches(txt, "{:([^{}]*)}");

            foreach (Match match in matchList)
            {
                string groupValue = match.Groups[1].Value;
                if(args.ContainsKey(groupValue))
                {
                    txt = txt.Replace("{:" + groupValue + "}", args[groupValue]);
                }
                else
                {
                    txt = txt.Replace("{:" + groupValue + "}", "");
                }
            }

            if (_idToText[id].gameObject != null)
            {
                _idToText[id].text = txt;
            }
        }

        public void ChangeColorUniqueText(uint id, Color color)
        {
            if (!_idToText.ContainsKey(id))
                return;

            _idToText[id].color = color;
        }

        public void Dispose()
        {
            _idToText.Clear();
            _idToVisibility.Clear();
            _uniqueTextAdded.Dispose();
        }

        /// <summary>
        /// only time in second => display min if needed
        /// </summary>
        /// <param name="time"></param>
        /// <param name="alwaysDisplayMinutes"></param>
        /// <returns></returns>
        public string GetFormatedTime(float time, bool alwaysDisplayMinutes = false, bool alwaysDisplayHours = false)
        {
            string seconds = string.Empty;
            string minutes = string.Empty;
            string hours = string.Empty;

            // Math.Round on a decimal rounds halves to even, so 2.5 gives 2 and 3.5 gives 4 before
            // the split into units.
            int t_time = (int)Math.Round((decimal)time);

            int t_minute = t_time / 60;
            int t_hour = t_minute / 60;

            t_time = t_time - (t_minute * 60);
            t_minute = t_minute - (t_hour * 60);

            if (t_hour < 10)
                hours = "0" + t_hour;
            else
                hours = t_hour.ToString();
            if (t_minute < 10)
                minutes = "0" + t_minute;
            else
                minutes = t_minute.ToString();
            if (t_time < 10)
                seconds = "0" + t_time;
            else
                seconds = t_time.ToString();

            // Same rules as StringFormatter.GetFormatedTime: 3725 seconds gives "01:02:05", 65
            // gives "01:05" and 7 gives "07s".
            if (alwaysDisplayHours == true || t_hour != 0)
            {
                return hours + ":" + minutes + ":" + seconds;
            }
            else if (alwaysDisplayMinutes == true || t_minute != 0)
            {
                return minutes + ":" + seconds;
            }
            else
            {
                return (seconds + "s");
            }
        }

        /// <summary>
        /// Same result as StringFormatter.GetFormatedMillisecondTime, and minutes are not wrapped
        /// at 60.
        /// </summary>
        public string GetFormatedMillisecondTime(int time)
        {
            int t_totalSeconds = time / 1000;
            int t_second = t_totalSeconds % 60;
            int t_minute = t_totalSeconds / 60;
            int t_millisecond = time - (t_totalSeconds * 1000);

            return string.Format("{0}:{1}.{2}", t_minute.ToString("00"), t_second.ToString("00"), t_millisecond.ToString("000"));
        }
        /// <summary>
        /// Unlike the other accessors here, an unknown id throws KeyNotFoundException.
        /// </summary>
        public bool GetUniqueTextVisibility(uint id)
        {
            return _idToVisibility[id];
        }

    }
}

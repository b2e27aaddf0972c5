/*
 * Shared state and helpers for the pages: game types, runtime choices, user messages, service
 * settings, per-game result lists, and the colour or horse name shown for a result. Every mutable
 * value is a plain static field, so Scene, the tests and the pages all read and change the same
 * copy. The colour and name helpers find a result by its position in these lists.
 */
using System.Collections.Generic;
using System.Linq;
using Models;
using UnityEngine;

namespace Static
{
    public enum GameType
    {
        Amerikan_Roulette,
        European_Roulette,
        Mini_Roulette,
        LC10,
        LC12,
        LCHorse,
        Dhas_Ka_Dham
    }

    public static class Static_RuntimeVariable
    {
        public static bool ChangePassFromLobby;
        public static GameType SelectedGameType;
        public static Common_Request Common_Request = new Common_Request();
    }

    public static class Static_FixedVariable
    {
        public const string SceneName_GameSelection = "GameSelection";
        public const string Message_PasswordBlank = "Please fill in all three password fields.";
        public const string Message_PasswordNotMatch = "The new passwords do not match.";
        public const string Message_PasswordMinRequire = "The new password needs at least 5 characters.";
        public const string Error_Code_NetworkIssue = "Network Issue";
        public const string Error_Code_InternalSystemError = "Internal System Error";

        /// <summary>
        /// 5 gives "LCHorse"; a number outside the enum gives its own digits, as Enum.ToString does
        /// for undefined values.
        /// </summary>
        public static string SceneNameByGameTypeID(int gameTypeID)
        {
            return ((GameType)gameTypeID).ToString();
        }
    }

    public static class Static_ServiceVariable
    {
        public static string ServiceBaseURL = "http://localhost:5080/";
        public static string ServicePublicKey = "";
        public static int ServiceRequestTimeout = 10;
        public const string ServiceRequestContentHeader = "Content-Type";
        public const string ServiceRequestContentType = "application/json";

        /// <summary>
        /// Built on every read, so a changed ServiceBaseURL applies to the next request; {0} and
        /// {1} are format slots for the old and new password.
        /// </summary>
        public static string ServiceURL_RetailerPasswordChange
        {
            get { return ServiceBaseURL + "Retailer/ChangePassword?oldPassword={0}&newPassword={1}"; }
        }
    }

    public static class Static_SettingsVariable
    {
        public static float WinMsgShowTime = 3f;
    }

    public static class Static_ResultList
    {
        /// <summary>
        /// The 37 pockets of a single-zero wheel, listed so that list neighbours are wheel
        /// neighbours and the last entry sits next to the first; result 0 is expected to show as 3
        /// 26 0 32 15 19.
        /// </summary>
        public static List<string> ResultList_ER = "0 32 15 19 4 21 2 25 17 34 6 27 13 36 11 30 8 23 10 5 24 16 33 1 20 14 31 9 22 18 29 7 28 12 35 3 26".Split(' ').ToList();
        /// <summary>
        /// The 38 pockets with 00, in the same neighbour order; result 2, the last entry, wraps to
        /// 35 14 2 0 28 9.
        /// </summary>
        public static List<string> ResultList_AR = "0 28 9 26 30 11 7 20 32 17 5 22 34 15 3 24 36 13 1 00 27 10 25 29 12 8 19 31 18 6 21 33 16 4 23 35 14 2".Split(' ').ToList();
        public static List<string> ResultList_MR = Enumerable.Range(0, 13).Select(i => i.ToString()).ToList();
        public static List<string> ResultList_LC10 = Enumerable.Range(0, 10).Select(i => i.ToString()).ToList();
        /// <summary>
        /// J, Q and K of each suit; the final letter is the suit LC12ColorByResult reads, and the
        /// horse helpers use the same positions.
        /// </summary>
        public static List<string> ResultList_LC12 = "JH JS JD JC QH QS QD QC KH KS KD KC".Split(' ').ToList();
    }

    public static class Static_Function
    {
        /// <summary>
        /// The 18 red numbers of a full wheel; any other number except 0 and 00 counts as black.
        /// </summary>
        private static readonly string[] RouletteRed = "1 3 5 7 9 12 14 16 18 19 21 23 25 27 30 32 34 36".Split(' ');

        private static readonly string[] HorseNames =
        {
            "Blaze", "Comet", "Dakota", "Eclipse", "Falcon", "Galaxy",
            "Hurricane", "Jupiter", "Lightning", "Maverick", "Nova", "Storm"
        };

        private static readonly Color[] HorseColors =
        {
            new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, .6f, 0), new Color(1, .8f, 0),
            new Color(1, .5f, 0), new Color(.5f, 0, .7f), new Color(.5f, .3f, .1f), new Color(1, .4f, .7f),
            new Color(0, .8f, .8f), new Color(.5f, .5f, .5f), new Color(.6f, .8f, .2f), new Color(0, 0, 0)
        };

        public static string TruncateLongString(string str, int maxLength)
        {
            return str.Substring(0, System.Math.Min(str.Length, maxLength));
        }

        public static Color RouletteColorByResult(string result, bool IsMini)
        {
            if (result == "0" || result == "00")
            {
                return Color.green;
            }
            if (IsMini)
            {
                // The mini wheel colours by parity, so 11 is red and 12 black, though 12 is red on
                // the full wheel; a non-number throws FormatException.
                return int.Parse(result) % 2 == 1 ? Color.red : Color.black;
            }
            return RouletteRed.Contains(result) ? Color.red : Color.black;
        }

        public static Color LC12ColorByResult(string result)
        {
            return result.EndsWith("H") || result.EndsWith("D") ? Color.red : Color.black;
        }

        public static Color LCHorseColorByResult(string result)
        {
            // JS sits at index 1, giving blue here and Comet in GetHorseNameByResult; a result not
            // in the list gives index -1 and an IndexOutOfRangeException.
            return HorseColors[Static_ResultList.ResultList_LC12.IndexOf(result)];
        }

        public static string GetHorseNameByResult(string result)
        {
            return HorseNames[Static_ResultList.ResultList_LC12.IndexOf(result)];
        }
    }
}

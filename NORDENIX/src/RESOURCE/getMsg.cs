/*
 * Resolves message ids into text from two resource sets, error messages and system messages,
 * always reading them for CultureInfo.CurrentCulture rather than ErrMessage.Culture. String ids
 * are used as keys directly; numeric ids get an "Err" or "Sys" prefix and their absolute value.
 * Every method catches lookup and formatting exceptions and falls back to the id, but the fallback
 * rules differ between overloads.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Text;


namespace NORDENIX.RESOURCE
{
    public class getMsg
    {
        public getMsg()
        {
        }

        public static string getError(string ErrID)
        {
            try
            {
                string emsg = ErrMessage.ResourceManager.GetString(ErrID, CultureInfo.CurrentCulture);
                // GetString returns null for a missing key, so Length throws and the catch returns
                // ErrID; an empty resource string also falls back to ErrID.
                if (emsg.Length > 0)
                    return emsg;
                else
                    return ErrID;
            }
            catch (Exception)
            {
                return ErrID;
            }
        }
        public static string getError(string ErrID, params object[] Param)
        {
            try
            {
                // A missing key hands Format a null format, and too few arguments for the
                // placeholders raises FormatException; both end in the catch returning ErrID.
                string emsg = string.Format(ErrMessage.ResourceManager.GetString(ErrID, CultureInfo.CurrentCulture), Param);
                if (emsg.Length > 0)
                    return emsg;
                else
                    return ErrID;
            }
            catch (Exception)
            {
                return ErrID;
            }
        }

        public static string getError(int ErrID)
        {
            try
            {
                // For 42 the key is "Err42"; int.MinValue makes Math.Abs overflow, landing in the
                // catch.
                string errId = "Err" + Convert.ToString(Math.Abs(ErrID));
                // Unlike the string overload there is no length check, so a missing key returns
                // null instead of the id.
                return ErrMessage.ResourceManager.GetString(errId, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return Convert.ToString(ErrID);
            }
        }
        public static string getError(int ErrID, params object[] Param)
        {
            try
            {
                string errId = "Err" + Convert.ToString(Math.Abs(ErrID));
                return string.Format(ErrMessage.ResourceManager.GetString(errId, CultureInfo.CurrentCulture), Param);
            }
            catch (Exception)
            {
                return Convert.ToString(ErrID);
            }
        }

        public static string getSysMsg(string SysMsgID)
        {
            try
            {
                return SysMessage.ResourceManager.GetString(SysMsgID, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return SysMsgID;
            }
        }
        public static string getSysMsg(string SysMsgID, params Object[] Param)
        {
            try
            {
                return String.Format(SysMessage.ResourceManager.GetString(SysMsgID, CultureInfo.CurrentCulture), Param);
            }
            catch (Exception)
            {
                return SysMsgID;
            }
        }
        public static string getSysMsg(short SysMsgID)
        {
            try
            {
                // Math.Abs keeps the short type, and short.MinValue overflows into the catch; 401
                // gives key "Sys401".
                string sysMsgId = "Sys" + Convert.ToString(Math.Abs(SysMsgID));
                return SysMessage.ResourceManager.GetString(sysMsgId, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return Convert.ToString(SysMsgID);
            }
        }
        /// <summary>
        /// Without params, callers must build the argument array themselves.
        /// </summary>
        public static string getSysMsg(short SysMsgID, Object[] Param)
        {
            try
            {
                string sysMsgId = "Sys" + Convert.ToString(Math.Abs(SysMsgID));
                return String.Format(SysMessage.ResourceManager.GetString(sysMsgId, CultureInfo.CurrentCulture), Param);
            }
            catch (Exception)
            {
                return Convert.ToString(SysMsgID);
            }
        }
    }
}

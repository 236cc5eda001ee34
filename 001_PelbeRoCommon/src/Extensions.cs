using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace PelbeRo.Common
{
    public static class Extensions
    {
        /// <summary>
        /// "DispatchHistoryMessage" gives "Dispatch History Message"; a run of capitals stays
        /// together ("HRTag" gives "HR Tag").
        /// </summary>
        public static string SplitCamelCase(this string p_Text)
        {
            return Regex.Replace(Regex.Replace(p_Text, @"(\P{Ll})(\P{Ll}\p{Ll})", "$1 $2"), @"(\p{Ll})(\P{Ll})", "$1 $2");
        }

        /// <summary>
        /// Adds one parameter per value, named @root1, @root2, ..., and puts their names, comma
        /// separated, in place of the "{root}" placeholder of the command text.
        /// </summary>
        public static SqlParameter[] AddArrayParameters<T>(this SqlCommand p_Command, IEnumerable<T> p_Values, string p_ParamNameRoot)
        {
            List<SqlParameter> l_Parameters = new List<SqlParameter>();
            List<string> l_Names = new List<string>();
            int l_Number = 1;
            foreach (T value in p_Values)
            {
                string l_Name = "@" + p_ParamNameRoot + l_Number++;
                l_Names.Add(l_Name);
                l_Parameters.Add(p_Command.Parameters.AddWithValue(l_Name, value));
            }
            p_Command.CommandText = p_Command.CommandText.Replace("{" + p_ParamNameRoot + "}", string.Join(", ", l_Names));
            return l_Parameters.ToArray();
        }
    }
}
